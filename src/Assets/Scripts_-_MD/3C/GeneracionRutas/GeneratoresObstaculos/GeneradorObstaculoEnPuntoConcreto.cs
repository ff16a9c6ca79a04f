/*
 * Does the same fit-and-occupy placement as the in-space generator, but at one fixed matrix cell:
 * one hole roll, one obstacle choice, one fit check and no retries. On success it marks the
 * footprint in the shared grid and instantiates at this generator's own transform position. The
 * position is not derived from the cell, so the transform and _posicionEnMatriz must agree for the
 * grid to match the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneradorObstaculoEnPuntoConcreto : IGenerador{
	/// <summary>
	/// Anchor cell in matrix coordinates; the obstacle's footprint offsets are added to it.
	/// </summary>
	public Vector3 _posicionEnMatriz;
	public override void Genera(MatrizGeneracionAleatoria matrizAleatorio)
    {
        CopiarProbabilidadesAntiguas();
        if (isHueco())
        {
            Obstaculo obstaculo = SeleccionaObstaculo();

            // Comprobamos si en la posición calculada cabe el obstáculo.
            if (Cabe(obstaculo, _posicionEnMatriz, matrizAleatorio))
            {
                // Ocupamos el espacio para generaciones posteriores.
                Ocupar(obstaculo, _posicionEnMatriz, matrizAleatorio);
                // World placement comes from this object's transform, not from _posicionEnMatriz.
                Obstaculo nuevoObstaculo = Instantiate(obstaculo, transform.position, transform.rotation);
                nuevoObstaculo.transform.parent = transform;
                _hueco = true;
            }

        }

    }

    private bool Cabe(Obstaculo obstaculo, Vector3 posicionDeInstanciacion, MatrizGeneracionAleatoria matrizAleatorio)
    {

        List<Vector3> posicionesOcupadasPorElObstaculo = obstaculo.ocupacion;
        foreach (Vector3 posicionEnMatriz in posicionesOcupadasPorElObstaculo)
        {
            Vector3 posicionReal = posicionDeInstanciacion + posicionEnMatriz;
            // The range checks run before the array access, so out-of-grid cells are skipped
            // without an index exception and do not block placement.
            if (posicionReal.x < matrizAleatorio._dimensiones.x && posicionReal.x >= 0 &&
                posicionReal.y < matrizAleatorio._dimensiones.y && posicionReal.y >= 0 &&
                posicionReal.z < matrizAleatorio._dimensiones.z && posicionReal.z >= 0 &&
                matrizAleatorio._matrizOcupacion[(int)posicionReal.x, (int)posicionReal.y, (int)posicionReal.z])
            {
                return false;
            }
        }
        return true;

    }

    private void Ocupar(Obstaculo obstaculo, Vector3 posicionDeInstanciacion, MatrizGeneracionAleatoria matrizAleatorio)
    {
        // Ocupar
        List<Vector3> posicionesOcupadasPorElObstaculo = obstaculo.ocupacion;
        foreach (Vector3 posicionEnMatriz in posicionesOcupadasPorElObstaculo)
        {
            Vector3 posicionReal = posicionDeInstanciacion + posicionEnMatriz;
            if (posicionReal.x < matrizAleatorio._dimensiones.x && posicionReal.x >= 0 &&
                posicionReal.y < matrizAleatorio._dimensiones.y && posicionReal.y >= 0 &&
                posicionReal.z < matrizAleatorio._dimensiones.z && posicionReal.z >= 0)
            {
                // The casts truncate toward zero, so fractional offsets would land in the cell
                // below.
                matrizAleatorio._matrizOcupacion[(int)posicionReal.x, (int)posicionReal.y, (int)posicionReal.z] = true;
            }
        }
    }

}
