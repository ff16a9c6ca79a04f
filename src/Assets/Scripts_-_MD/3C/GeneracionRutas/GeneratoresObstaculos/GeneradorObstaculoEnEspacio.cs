/*
 * Places at most one obstacle in a random cell inside an inclusive box of matrix coordinates, if
 * the occupancy grid shared through MatrizGeneracionAleatoria has room. Genera first fills in the
 * per-difficulty probability data. It then rolls against the hole probability and picks an
 * obstacle type. After that it tries random cells until the obstacle's footprint fits. On a fit,
 * it marks the footprint as occupied in the shared grid before instantiating, so generators that
 * run later see those cells as taken. The chosen cell becomes a world position through the
 * matrix's centre offset, position and per-axis scale.
 */
using UnityEngine;
using System.Collections.Generic;


public class GeneradorObstaculoEnEspacio : IGenerador {
	/// <summary>
	/// Inclusive bounds in matrix cells. Each component is cast to int when a cell is sampled.
	/// </summary>
	public Vector3 _limiteMinRango = Vector3.zero;
	public Vector3 _limiteMaxRango = Vector3.one;

	public override void Genera(MatrizGeneracionAleatoria matrizAleatorio)
    {
        CopiarProbabilidadesAntiguas();
        if (isHueco())
        {
            Obstaculo obstaculo = SeleccionaObstaculo();
            // The number of attempts equals the number of cells in the inclusive box. For example,
            // min (0,0,0) and max (2,0,1) give 3*1*2 = 6 tries. Cells are drawn with replacement,
            // so some cells may be tried twice and others never.
            float numPosiciones = (_limiteMaxRango.x + 1 - _limiteMinRango.x) * (_limiteMaxRango.y + 1 - _limiteMinRango.y) * (_limiteMaxRango.z + 1 - _limiteMinRango.z);
            // The loop ends as soon as _hueco becomes true. Nothing here sets it back to false, so
            // if it is already true on entry, no cell is tried.
            for (int i = 0; i < numPosiciones && !_hueco; i++)
            {

                Vector3 posicionEnMatriz = SeleccionarPosicionDentroDeLimites();
                Vector3 posicionDeInstanciacion = GetWorldPositionFromMatrixPosition(posicionEnMatriz, matrizAleatorio);
                // Comprobamos si en la posición calculada cabe el obstáculo.
                if (Cabe(obstaculo, posicionEnMatriz, matrizAleatorio))
                {
                    // Ocupamos el espacio para generaciones posteriores.
                    Ocupar(obstaculo, posicionEnMatriz, matrizAleatorio);
                    // The copy uses this generator's rotation and is parented to it.
                    Obstaculo nuevoObstaculo = Instantiate(obstaculo, posicionDeInstanciacion, transform.rotation);
                    nuevoObstaculo.transform.parent = transform;
                    _hueco = true;
                }


            }
        }

    }

    private Vector3 SeleccionarPosicionDentroDeLimites()
    {
        // The int overload of Random.Range excludes its max, so the +1 makes the upper limit
        // inclusive.
        int x = Random.Range((int)_limiteMinRango.x, (int)_limiteMaxRango.x + 1);
        int y = Random.Range((int)_limiteMinRango.y, (int)_limiteMaxRango.y + 1);
        int z = Random.Range((int)_limiteMinRango.z, (int)_limiteMaxRango.z + 1);
        return new Vector3(x,y,z);
    }

    private Vector3 GetWorldPositionFromMatrixPosition(Vector3 posicionEnMatriz,MatrizGeneracionAleatoria matrizAleatorio)
    {
        // World position is centre offset plus matrix position plus cell index times scale, per
        // axis; the matrix rotation is not applied. Example: centre (0,0,0), position (10,0,0),
        // cell (2,0,1) and scale (1.5,1,2) give (13,0,2).
        float x = matrizAleatorio._centroMatriz.x + matrizAleatorio.transform.position.x + posicionEnMatriz.x * matrizAleatorio._dimensionesEscala.x;
        float y = matrizAleatorio._centroMatriz.y + matrizAleatorio.transform.position.y + posicionEnMatriz.y * matrizAleatorio._dimensionesEscala.y;
        float z = matrizAleatorio._centroMatriz.z + matrizAleatorio.transform.position.z + posicionEnMatriz.z * matrizAleatorio._dimensionesEscala.z;
        return new Vector3(x, y, z);
    }


    private bool Cabe(Obstaculo obstaculo, Vector3 posicionDeInstanciacion, MatrizGeneracionAleatoria matrizAleatoria)
    {

        // Footprint offsets are relative to the anchor cell.
        List<Vector3> posicionesOcupadasPorElObstaculo = obstaculo.ocupacion;
        foreach (Vector3 posicionEnMatriz in posicionesOcupadasPorElObstaculo)
        {
            Vector3 posicionReal = posicionDeInstanciacion + posicionEnMatriz;
            // Footprint cells that fall outside the matrix are ignored rather than blocking
            // placement, so an obstacle can hang over the edge of the grid.
            if (EstaPosicionDentroDeLimitesDeMatriz(posicionReal, matrizAleatoria) && EstaPosicionOcupada(posicionReal, matrizAleatoria))
            {
                return false;
            }
        }
        return true;

    }

    private void Ocupar(Obstaculo obstaculo, Vector3 posicionDeInstanciacion, MatrizGeneracionAleatoria matrizAleatoria)
    {
        // Ocupar
        List<Vector3> posicionesOcupadasPorElObstaculo = obstaculo.ocupacion;
        foreach (Vector3 posicionEnMatriz in posicionesOcupadasPorElObstaculo)
        {
            Vector3 posicionReal = posicionDeInstanciacion + posicionEnMatriz;
            if (EstaPosicionDentroDeLimitesDeMatriz(posicionReal, matrizAleatoria))
            {
                // The float-to-int casts truncate, so footprint offsets are expected to be whole
                // numbers.
                matrizAleatoria._matrizOcupacion[(int)posicionReal.x, (int)posicionReal.y, (int)posicionReal.z] = true;
            }
        }
    }

    private bool EstaPosicionDentroDeLimitesDeMatriz(Vector3 posicion, MatrizGeneracionAleatoria matrizAleatoria)
    {
        // The same _dimensiones values also set the size of _matrizOcupacion, so this check keeps
        // the indexing in range.
        return posicion.x < matrizAleatoria._dimensiones.x && posicion.x >= 0 &&
            posicion.y < matrizAleatoria._dimensiones.y && posicion.y >= 0 &&
            posicion.z < matrizAleatoria._dimensiones.z && posicion.z >= 0;
    }

    private bool EstaPosicionOcupada(Vector3 posicion, MatrizGeneracionAleatoria matrizAleatoria)
    {
        return matrizAleatoria._matrizOcupacion[(int)posicion.x, (int)posicion.y, (int)posicion.z];
    }
}
