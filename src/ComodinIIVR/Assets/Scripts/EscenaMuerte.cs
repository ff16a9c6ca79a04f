/*
 * Results screen after a run. Start fills the texts from Muerte.instance and the per-mission
 * PlayerPrefs record, plays the mask animation, then starts one of three sequences: upgrades
 * (followed by the record if there is one), new record, or system failure. Each sequence ends by
 * showing the tap-to-play prompt. ActualizaRanking is public, and its display waits on
 * _recordMostrado, which only the record steps set.
 */
using UnityEngine;
using System.Collections;

public class EscenaMuerte : MonoBehaviour {
    public TextMesh _textoCantidadMonedad;
    public TextMesh _textoCantidadEnemigos;
    public TextMesh _textoDistanciaRecord;
    public TextMesh _textoDistancia;
    public Renderer _renderer;
    public Renderer _iconRenderer;
    public Texture _finPartidaTexture;
    public Texture _newRecordTexture;
    public Texture _systemFailureTexture;
    public Texture _newRecordIconTexture;
    public Texture _newRankTexture;
    public Texture _bestRankTexture;
    public TextMesh _textoNewRecord;
    public TextMesh _textoSystemFailure;
    public TextMesh _textoNewRank;
    public TextMesh _textoBestRank;
    public Texture _shieldMejoraTexture;
    public Texture _energyMejoraTexture;
    public Texture _weaponMejoraTexture;
    public TextMesh _textoShieldMejora;
    public TextMesh _textoEnergyMejora;
    public TextMesh _textoWeaponMejora;
    public TextMesh _rank;
    /// <summary>
    /// Rank read at start. A lower number is a better rank.
    /// </summary>
    private int _rankAtStart;

    //SoundsEffecs
    public Animator _maskara;
    public AudioSource _audioFailure;
    public AudioSource _audioFin;
    public AudioSource _audioRecord;
    public AudioSource _audioRank;
    public AudioSource _audioBestRank;
    public GameObject _tapToPlay;
    /// <summary>
    /// Set once a new record has been shown for 2 s; MostrarRankMejorado waits for it.
    /// </summary>
    private bool _recordMostrado;
    private bool _hayRecord;

    /// <summary>
    /// Declared as IEnumerator, so Unity runs Start as a coroutine and the waits below take effect.
    /// </summary>
    private IEnumerator Start() {
        _textoCantidadMonedad.text = Muerte.instance._cantidadMonedas+"";
        _textoCantidadEnemigos.text = Muerte.instance._enemigosDestruidos + "";
        // The cast truncates, so 153.8 shows as "153 m".
        _textoDistancia.text = (int)Muerte.instance._distanciaRecorrida + " m";

        bool[] mejorasConseguidas = Muerte.instance._mejorasConseguidas;

        int misionNumber = Muerte.instance._misionNumber;

        //Comprobacion del record
        float distanciaRecorridaUltimaVez = PlayerPrefs.GetFloat("Mision" + misionNumber + "Distance");
        // Keys are built per mission; for example, mission 2 reads "Mision2Distance". A missing
        // key reads as 0.
        _textoDistanciaRecord.text = (int)distanciaRecorridaUltimaVez + " m";
        // A missing rank reads as 0, so no positive new rank can count as an improvement in
        // ActualizaRanking.
        _rankAtStart = PlayerPrefs.GetInt("Mision" + misionNumber + "DistanceRank");
        _rank.text = _rankAtStart + "";


        // Closes and then reopens the mask, 0.5 s apart, before any result appears.
        _maskara.SetTrigger("Cerrado");
        yield return new WaitForSeconds(0.5f);
        _maskara.SetTrigger("Abrir");

        // An equal distance counts as a record: stored 120 and run 120 give true. With no stored
        // value, any run of 0 or more is a record.
        _hayRecord = distanciaRecorridaUltimaVez <= Muerte.instance._distanciaRecorrida;

        if (HayMejorasConseguidas(mejorasConseguidas))
        {
            StartCoroutine(MostrarMejorasConseguidas(mejorasConseguidas));
        }
        else
        {
            if(_hayRecord)
            {
                StartCoroutine(MostrarNewRecord());
            }
            else
            {
                MostrarSystemFailure();
            }
        }

    }
    public void ActualizaRanking(int nuevoRank)
    {
        // Example: a start rank of 5 and a new rank of 3 shows the improved rank, while a new rank
        // of 7 shows nothing.
        if (nuevoRank < _rankAtStart)
        {
            StartCoroutine(MostrarRankMejorado(nuevoRank));
        }
    }



    private bool HayMejorasConseguidas(bool[] mejorasConseguidas)
    {
        bool hayMejoras = false;
        // True if any entry is true; an empty array gives false.
        for(int i = 0; i < mejorasConseguidas.Length; i++)
        {
            if(mejorasConseguidas[i])
            {
                hayMejoras = true;
            }
        }
        
        return hayMejoras;
    }
    /// <summary>
    /// Clears the array in place. It is the same array held by Muerte.instance, so the upgrades are
    /// cleared there too.
    /// </summary>
    private void ReiniciarMejorasConseguidas(bool[] mejorasConseguidas)
    {
        for (int i = 0; i < mejorasConseguidas.Length; i++)
        {
            mejorasConseguidas[i] = false;
        }
    }
    private void DesactivarTextos()
    {
        // Hides all seven message texts; the rank text and the icon stay as they are.
        _textoNewRecord.gameObject.SetActive(false);
        _textoSystemFailure.gameObject.SetActive(false);
        _textoNewRank.gameObject.SetActive(false);
        _textoBestRank.gameObject.SetActive(false);


        _textoShieldMejora.gameObject.SetActive(false);
        _textoEnergyMejora.gameObject.SetActive(false);
        _textoWeaponMejora.gameObject.SetActive(false);
    }
    private IEnumerator MostrarMejorasConseguidas(bool[] mejorasConseguidas)
    {

        MostrarInicioBueno();




        // Timeline example: shield and weapon with no record take 1.5 s, then 2.5 s for each
        // upgrade, then the tap prompt appears 1 s later.
        yield return new WaitForSeconds(1.5f);

        // Indices 0, 1 and 2 are shield, energy and weapon, so the array needs at least three
        // entries.
        if (mejorasConseguidas[0])
        {
            _maskara.SetTrigger("Esconde");
            yield return new WaitForSeconds(.5f);
            _audioRecord.Play();
            _iconRenderer.material.SetTexture("_MainTex", _shieldMejoraTexture);
            DesactivarTextos();
            _textoShieldMejora.gameObject.SetActive(true);
            yield return new WaitForSeconds(2f);

        }
        if (mejorasConseguidas[1])
        {
            _maskara.SetTrigger("Esconde");
            yield return new WaitForSeconds(.5f);
            _audioRecord.Play();
            _iconRenderer.material.SetTexture("_MainTex", _energyMejoraTexture);
            DesactivarTextos();
            _textoEnergyMejora.gameObject.SetActive(true);
            yield return new WaitForSeconds(2f);

        }
        if (mejorasConseguidas[2])
        {             
            _maskara.SetTrigger("Esconde");
            yield return new WaitForSeconds(.5f);
            _audioRecord.Play();
            _iconRenderer.material.SetTexture("_MainTex", _weaponMejoraTexture);
            DesactivarTextos();
            _textoWeaponMejora.gameObject.SetActive(true);

            yield return new WaitForSeconds(2f);

        }

        ReiniciarMejorasConseguidas(mejorasConseguidas);

        //Mostrar record si hay
        if (_hayRecord)
        {
            _maskara.SetTrigger("Esconde");
            yield return new WaitForSeconds(.5f);
            _audioRecord.Play();
            _iconRenderer.material.SetTexture("_MainTex", _newRecordIconTexture);
            DesactivarTextos();
            _textoNewRecord.gameObject.SetActive(true);
            // Started without waiting, so the prompt appears 1 s into the 2 s hold.
            StartCoroutine(MostrarTapToPlay());
            yield return new WaitForSeconds(2f);
            _recordMostrado = true;
        }
        else
        {
            StartCoroutine(MostrarTapToPlay());
        }


    }





    private void MostrarInicioBueno()
    {
        _audioFin.Play();
        
        DesactivarTextos();
        _iconRenderer.gameObject.SetActive(true);
        _iconRenderer.material.SetTexture("_MainTex", _finPartidaTexture);
    }

    private IEnumerator MostrarNewRecord()
    {
        MostrarInicioBueno();

        yield return new WaitForSeconds(1.5f);

        _audioRecord.Play();
        _iconRenderer.material.SetTexture("_MainTex", _newRecordIconTexture);
        // Only this sequence and the failure sequence change the main renderer's texture.
        _renderer.material.SetTexture("_MainTex", _newRecordTexture);
        DesactivarTextos();
        _textoNewRecord.gameObject.SetActive(true);
        StartCoroutine(MostrarTapToPlay());
        yield return new WaitForSeconds(2f);
        _recordMostrado = true;
    }
    private void MostrarSystemFailure()
    {
        _audioFailure.Play();
        // The failure path skips the mask animation and MostrarInicioBueno, so the icon renderer
        // is not activated here.
        _renderer.material.SetTexture("_MainTex", _systemFailureTexture);
        DesactivarTextos();
        _textoSystemFailure.gameObject.SetActive(true);
        StartCoroutine(MostrarTapToPlay());

    }
    private IEnumerator MostrarRankMejorado(int rank)
    {
        // Polls every frame and moves on only once a record has been shown.
        while(!_recordMostrado)
        {
            yield return new WaitForEndOfFrame();
        }
        _maskara.SetTrigger("Esconde");
        yield return new WaitForSeconds(.5f);
        _rank.GetComponent<Escalador>()._activado = true;
        // Rank 1 gets the best-rank sound, icon and text. Any other improved rank gets the
        // new-rank ones.
        if (rank == 1)
        {
            _audioBestRank.Play();
            _rank.text = rank + "";
            _iconRenderer.material.SetTexture("_MainTex", _bestRankTexture);
            _textoNewRecord.gameObject.SetActive(false);
            _textoSystemFailure.gameObject.SetActive(false);
            _textoNewRank.gameObject.SetActive(false);
            _textoBestRank.gameObject.SetActive(true);
        }
        else
        {
            _audioRank.Play();
            _iconRenderer.material.SetTexture("_MainTex", _newRankTexture);
            _rank.text = rank + "";
            _textoNewRecord.gameObject.SetActive(false);
            _textoSystemFailure.gameObject.SetActive(false);
            _textoNewRank.gameObject.SetActive(true);
            _textoBestRank.gameObject.SetActive(false);
        }


    }
    private IEnumerator MostrarTapToPlay()
    {
        yield return new WaitForSeconds(1f);
        _tapToPlay.SetActive(true);
    }


}
