/*
 * Shows exactly one of two menu buttons. The final test appears when the stored TutoTerminado
 * value is 1; otherwise the training day appears, including when the key was never saved.
 */
using UnityEngine;

public class ComprobarTutoTerminado : MonoBehaviour {

    public GameObject _botonTrainingDay;
    public GameObject _botonFinalTest;
    // Use this for initialization
    void Start () {
	    if(PlayerPrefs.HasKey("TutoTerminado"))
        {
            if(PlayerPrefs.GetInt("TutoTerminado")==1)
            {
                _botonTrainingDay.SetActive(false);
                _botonFinalTest.SetActive(true);
            }
            else
            {
                _botonTrainingDay.SetActive(true);
                _botonFinalTest.SetActive(false);
            }
        }
        else
        {
            _botonTrainingDay.SetActive(true);
            _botonFinalTest.SetActive(false);
        }
	}

}
