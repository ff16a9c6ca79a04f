/*
 * Keeps one persistent object across scene loads. The first instance to run Awake survives through
 * DontDestroyOnLoad and also makes the LanguageManager persistent. Any later copy destroys its own
 * GameObject.
 */
using UnityEngine;
using SmartLocalization;

public class SingletonEntreEscenas : MonoBehaviour {

    public SingletonEntreEscenas() { }

    private static SingletonEntreEscenas instance = null;

    public static SingletonEntreEscenas Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
        LanguageManager.SetDontDestroyOnLoad();
    }
}
