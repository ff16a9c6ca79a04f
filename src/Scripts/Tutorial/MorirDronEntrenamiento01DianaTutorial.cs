/*
 * Death state for the target. On entry it resets the fall timer and sends DianaDestruida to the
 * mission. Each LateUpdate it drops the target with speed rising over time and spins it.
 */
using UnityEngine;

public class MorirDronEntrenamiento01DianaTutorial : IState
{
    private Mision _mision;
    private DronEntrenamiento01DianaTutorial _diana;
    private float _tiempoCaida;

    public MorirDronEntrenamiento01DianaTutorial(DronEntrenamiento01DianaTutorial stp)
    {
        _diana = stp;
        _mision = stp._mision;
    }

    public void UpdateState()
    {
    }
    public void LateUpdateState()
    {
        // The drop per frame is 2*t*dt, so fall speed grows linearly: after 1 s the target falls
        // about 2 units per second.
        Vector3 posTarget = new Vector3(_diana.transform.position.x, _diana.transform.position.y - 2 * _tiempoCaida * Time.deltaTime, _diana.transform.position.z);
        _diana.transform.position = posTarget;
        _diana.transform.Rotate(new Vector3(90, 360, 90) * Time.deltaTime);
        _tiempoCaida += Time.deltaTime;
    }
    public void Entrada()
    {
        _tiempoCaida = 0;
        // SendMessage needs a DianaDestruida method on the mission object; with none, Unity logs
        // an error by default.
        _mision.SendMessage("DianaDestruida");
    }
    public void Salida()
    {
    }
}
