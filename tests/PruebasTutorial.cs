using System.Linq;
using SmartLocalization;
using UnityEngine;
using Xunit;

public class PruebasTutorial : PruebaMotor
{
    Mundo _m;

    T Montar<T>(System.Action<T> preparar = null) where T : Mision
    {
        T mision = null;
        Engine.Build(() =>
        {
            _m = Mundo.Crear(true);
            _m.jugador._mode = PlayerControl.ControlMode.NoControl;
            _m.ojos.localEulerAngles = new Vector3(0, 5, 0);
            _m.CrearInstructor();
            mision = _m.CrearMision<T>("Mision", new Vector3(0, 50, -10));
            mision._velocidad = 50;
            if (preparar != null) preparar(mision);
        });
        Engine.Step();
        return mision;
    }

    static BoxCollider Meta(Component mision, float z)
    {
        BoxCollider meta = mision.gameObject.AddComponent<BoxCollider>();
        meta.isTrigger = true;
        meta.center = new Vector3(0, 50, z);
        meta.size = new Vector3(20, 20, 1);
        return meta;
    }

    [Fact]
    public void J13_Instructor()
    {
        CuentaAtras mision = Montar<CuentaAtras>(m => { m._ordenLocucion = 4; m._playAutomatically = true; m._tiempoLimite = 30; });
        InstructorTutorial instructor = _m.instructor;
        Animator anim = instructor.GetComponent<Animator>();
        Assert.Equal("Locucion04_Touchpad_en", instructor.GetComponent<AudioSource>().clip.name);

        // Llega junto al jugador y locuta
        Engine.StepSeconds(1);
        Assert.True(Vector3.Distance(instructor.transform.position, _m.jugador.transform.position + new Vector3(1, 0, 3)) < 0.1f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsTag("Locucion"));
        Assert.Equal(4, anim.GetInteger("Locucion"));
        Assert.True(instructor._locucionAudioSource.isPlaying);
        Assert.False(instructor._mensajeSkip.activeSelf);

        // Al terminar se va y arranca la mision
        Engine.StepSeconds(3);
        Assert.Equal(PlayerControl.ControlMode.Vuelo, _m.jugador.GetModo());
        Assert.Equal(50, _m.jugador._velocidadMaxKMH);
        Assert.False(instructor.GetComponent<Renderer>().enabled);

        // La segunda vez se puede saltar
        mision.Fracaso();
        Engine.StepSeconds(5.5f);
        Assert.True(instructor._mensajeSkip.activeSelf);
        Engine.PressButton("Fire1");
        Engine.Step();
        Assert.False(instructor._locucionAudioSource.isPlaying);
        Assert.False(instructor._mensajeSkip.activeSelf);
        Engine.StepSeconds(1.5f);
        Assert.Equal(PlayerControl.ControlMode.Vuelo, _m.jugador.GetModo());

        // Con gamepad y en español
        Engine.ConnectControllers(OVRInput.Controller.Gamepad);
        Engine.Step();
        LanguageManager.Instance.ChangeLanguage("es");
        mision._ordenLocucion = 4;
        mision.IniciarInstruccion();
        Assert.Equal("Locucion04_es", instructor.GetComponent<AudioSource>().clip.name);
        Assert.Equal(1, anim.GetInteger("Idioma"));
    }

    [Fact]
    public void J13_InstruccionesMuestranSusVentanasYArrancanLaMision()
    {
        Instrucciones instrucciones = null;
        MisionControlCombate mision = Montar<MisionControlCombate>(m =>
        {
            instrucciones = Crear<Instrucciones>("Instrucciones");
            instrucciones._mision = m;
            instrucciones._tiempoVentana = 1;
            instrucciones._ventanas = new[] { "Ventana1", "Ventana2" }.Select(n =>
            {
                Animator a = Crear<Animator>(n);
                a.runtimeAnimatorController = new RuntimeAnimatorController().State("Close").State("Open")
                    .OnBool("Open", true, "Open").OnBool("Open", false, "Close");
                return a;
            }).ToArray();
        });
        Engine.StepSeconds(0.5f);
        Assert.True(instrucciones._ventanas[0].GetCurrentAnimatorStateInfo(0).IsName("Open"));
        Assert.False(instrucciones._ventanas[1].GetBool("Open"));
        Engine.StepSeconds(1);
        Assert.True(instrucciones._ventanas[1].GetCurrentAnimatorStateInfo(0).IsName("Open"));
        Assert.Equal(PlayerControl.ControlMode.NoControl, _m.jugador.GetModo());
        Engine.StepSeconds(1);
        Assert.Equal(PlayerControl.ControlMode.Combate, _m.jugador.GetModo());
    }
}
