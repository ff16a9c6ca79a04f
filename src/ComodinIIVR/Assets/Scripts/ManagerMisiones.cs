/*
 * Holds the active mission index and switches menus, buttons and leaderboards when it changes. The
 * index must be valid in both _botonesMision and _menusMision.
 */
using UnityEngine;

public class ManagerMisiones : MonoBehaviour {

    public int _indiceMisionActiva;
    public int _misionExistenteMax;
    public BotonMision[] _botonesMision;
    public GameObject[] _menusMision;
    public ManagerLeaderBoard _managerLeaderboard;

    public void DesactivarMision()
    {
        _botonesMision[_indiceMisionActiva].Desactivar();

        _menusMision[_indiceMisionActiva].SetActive(false);
    }
    public void ActivarMision(int indiceMision)
    {
        _indiceMisionActiva = indiceMision;
        _menusMision[_indiceMisionActiva].SetActive(true);

        // Leaderboards refresh only for indices strictly between 0 and _misionExistenteMax. With a
        // max of 4, missions 1 to 3 fetch, and 0 or 4 clear.
        if (_indiceMisionActiva > 0 && _indiceMisionActiva < _misionExistenteMax)
        {
            // The coroutine runs on the leaderboard manager, so its lifetime is tied to that
            // object rather than to this one.
            _managerLeaderboard.StartCoroutine(_managerLeaderboard.ActualizarLeaderboards(_indiceMisionActiva));
        }
        else
        {
            _managerLeaderboard.BorrarLeaderboards();
        }
    }
}
