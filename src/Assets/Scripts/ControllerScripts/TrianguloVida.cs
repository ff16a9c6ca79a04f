/*
 * Shows health as a masked bar from the fraction PlayerControl passes every frame. As health
 * falls, the mask grows toward _escalaMaxima, the bar scales inversely, and the colour fades from
 * green to red.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrianguloVida : MonoBehaviour
{
    public float _porcentajeVida;
    public Mask _mascara;
    public Image _barraVida;
    public float _escalaMaxima = 5.0f;

    void Start()
    {
        PintarVida();
    }

    public void UpdateVida(float porcentajeVida)
    {
        _porcentajeVida = porcentajeVida;
        PintarVida();
    }

    void PintarVida()
    {
        float valorEscala = 1 - _porcentajeVida;
        // With the default maximum of 5, half health gives a mask scale of 3 and a bar scale of
        // 1/3.
        float escalaFinal = valorEscala * (_escalaMaxima - 1) + 1;
        _mascara.transform.localScale = Vector3.one * escalaFinal;
        _barraVida.transform.localScale = Vector3.one * 1/escalaFinal;
        Color colorFinal = Color.Lerp(Color.red, Color.green, _porcentajeVida);
        _barraVida.color = colorFinal;
    }
}
