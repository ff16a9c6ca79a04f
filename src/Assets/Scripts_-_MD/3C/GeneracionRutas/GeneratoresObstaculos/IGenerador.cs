/*
 * Abstract base for the obstacle generators that MatrizGeneracionAleatoria runs. It supplies the
 * difficulty-dependent hole roll and weighted obstacle selection through the inherited probability
 * list. It also builds per-element probability arrays from the single-value fields. Subclasses
 * call CopiarProbabilidadesAntiguas before isHueco so the hole array exists.
 */
using UnityEngine;

public abstract class IGenerador : ListaDeProbabilidades {
	public Obstaculo[] _posiblesElementos;
	public float _probabilidadDeHueco;
	public float[] _probabilidadesDeHueco;

	[HideInInspector]
	public bool _hueco;
	
	public abstract void Genera (MatrizGeneracionAleatoria _matrizAleatorio);

	protected Obstaculo SeleccionaObstaculo(){
        InicializarProbabilidades();
        Obstaculo obstaculo = _posiblesElementos[SeleccionaIndiceAleatorio()];
        return obstaculo;
    }


    protected bool isHueco()
    {
        int dificultad = ManagerDificultad.instance.GetDificultad();
        // Difficulties past the last entry clamp to the last entry. For example, 2 entries and
        // difficulty 5 give index 1.
        int numIndice = Mathf.Min(_probabilidadesDeHueco.Length-1,dificultad);
		float random = Random.Range(0,100);
		// Integer Random.Range gives 0..99, so a hole probability of 40 passes in 60 of 100 rolls.
		return random >= _probabilidadesDeHueco[numIndice];
	} 
    protected void CopiarProbabilidadesAntiguas()
    {
        if (_probabilidadesDeHueco == null || _probabilidadesDeHueco.Length < 1)
        {
            _probabilidadesDeHueco = new float[1];			
        }
        // Entry 0 is overwritten on every call, so _probabilidadDeHueco always controls the lowest
        // difficulty.
        _probabilidadesDeHueco[0] = _probabilidadDeHueco;

        if (_posiblesElementos.Length > 0)
        {

            // Arrays are built only when the field is missing or empty; an existing array is kept
            // as it is.
            if (_multiprobabilidades == null || _multiprobabilidades.Length < 1)
            {
                _multiprobabilidades = new ElementoProbabilidad[_posiblesElementos.Length];

                for (int i = 0; i < _posiblesElementos.Length; i++)
                {
                    if (_multiprobabilidades[i] == null)
                    {
                        _multiprobabilidades[i] = new ElementoProbabilidad(new float[] { _probabilidades[i] });
                    }
                }
            }
        }
    }

}
