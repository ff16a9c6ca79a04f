/*
 * Tests the player's weapons against a turret: primary fire by keyboard, Daydream click and mouse,
 * and missile lock-on through the 3D crosshair. Montar builds a world with weapons and a turret at
 * a given position, then steps 0.2 s, and it must run before any input because it fills _m and
 * _torreta. Each test drives input through Engine, steps simulated time and checks the turret's
 * health, which the asserts measure down from 1000, along with the hands' animator parameters and
 * the clones spawned by name. CompuertaDisparable builds its own world and checks that shooting a
 * gate opens it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PruebasDisparo : PruebaMotor
{
    Mundo _m;
    Torreta _torreta;

    /// <summary>
    /// Shared setup: a world with player input set to NoControl and weapons created, plus a turret
    /// placed at posicionTorreta. The 0.2 s step lets the built objects run before a test presses
    /// anything.
    /// </summary>
    void Montar(bool tutorial, Vector3 posicionTorreta)
    {
        Engine.Build(() =>
        {
            _m = Mundo.Crear(tutorial);
            _m.jugador._mode = PlayerControl.ControlMode.NoControl;
            _m.CrearArmas();
            _torreta = Mundo.Torreta(posicionTorreta);
        });
        Engine.StepSeconds(0.2f);
    }

    [Fact]
    public void Disparar()
    {
        Montar(false, new Vector3(0, 50, 15));
        Engine.PressKey(KeyCode.Space);
        // One step with Space held is enough for the hands' DisparoDown bool to turn on, and it
        // turns off one step after release.
        Engine.Step();
        Assert.True(_m.manos.GetBool("DisparoDown"));
        Engine.StepSeconds(1.2f);
        Engine.ReleaseKey(KeyCode.Space);
        Engine.Step();
        Assert.False(_m.manos.GetBool("DisparoDown"));
        // The extra second gives both bullets time to reach the turret 15 m ahead and explode, so
        // no Bala clone is left.
        Engine.StepSeconds(1);

        // Dos balas en 1.2 s, cada una con el daño del arma de la armadura, su explosion, y destruidas
        Assert.Equal(1000 - 2 * 20, _torreta._vida);
        Assert.Equal(2, Engine.Objects("Explosion(Clone)").Count());
        Assert.Empty(Engine.Objects("Bala(Clone)"));

        // Daydream is connected and pointing straight ahead, and a 0.3 s click lands exactly one
        // more shot: 1000 - 3 * 20 = 940.
        Engine.SetDaydream(true, Quaternion.identity);
        Engine.PressDaydreamClick();
        Engine.StepSeconds(0.3f);
        Engine.ReleaseDaydreamClick();
        Engine.StepSeconds(1);
        Assert.Equal(1000 - 3 * 20, _torreta._vida);

        // En el tutorial el arma hace 10
        Engine.Reset();
        // Engine.Reset clears the first world, so a second Montar can rebuild it in tutorial mode.
        // A 0.6 s mouse hold then gives a single hit of 10, so health is 990.
        Engine.ShowLog = false;
        Montar(true, new Vector3(0, 50, 15));
        Engine.PressMouse(0);
        Engine.StepSeconds(0.6f);
        Engine.ReleaseMouse(0);
        Engine.StepSeconds(1);
        Assert.Equal(1000 - 10, _torreta._vida);
    }

    [Fact]
    public void FijarYDispararMisil()
    {
        Montar(false, new Vector3(0, 50, 15));
        Material marca = _m.mira._miraApuntado._miraApuntadoMat;
        Engine.StepSeconds(0.1f);
        // After 0.1 s of looking at the turret, lock-on time has started but hasn't reached its
        // 0.5 s limit. The crosshair sits on the turret's near side, between z 13 and 14.5, with
        // the turret at z 15.
        Assert.True(_m.mira._TiempoEnTarget > 0 && _m.mira._TiempoEnTarget < 0.5f);
        Assert.InRange(_m.mira.transform.position.z, 13, 14.5f);

        // Mirar a otro lado antes de fijarlo lo suelta
        _m.ojos.localEulerAngles = new Vector3(0, 90, 0);
        Engine.StepSeconds(0.3f);
        Assert.Equal(0, _m.mira._TiempoEnTarget);
        // With no target, the crosshair is placed 30 units along the eyes' own forward.
        Assert.Equal(_m.ojos.position + _m.ojos.forward * 30, _m.mira.transform.position);
        _m.ojos.localEulerAngles = Vector3.zero;
        Engine.StepSeconds(0.6f);
        // Looking back for 0.6 s caps lock time at 0.5 s. The lock tints the marker red and makes
        // GetTarget return the turret.
        Assert.Equal(0.5f, _m.mira._TiempoEnTarget);
        Assert.Equal(Color.red, marca.GetColor("_Tint"));
        Assert.Equal(_torreta.transform, _m.mira.GetTarget());

        Engine.PressKey(KeyCode.LeftAlt);
        Engine.Step();
        Engine.ReleaseKey(KeyCode.LeftAlt);
        // Holding LeftAlt for one step fires the secondary: the trigger is set and exactly one
        // missile exists, aimed at the turret with an offset of Vector3.up.
        Assert.True(_m.manos.GetTrigger("DisparoSecundario"));
        MisilDePlayer misil = Engine.Objects("Misil(Clone)").Single().GetComponent<MisilDePlayer>();
        Assert.Equal(Vector3.up, misil._offsetTarget);
        Engine.StepSeconds(1);
        // A destroyed Unity object converts to false, so this checks that the missile is gone
        // after 1 s, having taken 300 from the turret.
        Assert.False(misil);
        Assert.Equal(1000 - 300, _torreta._vida);

        // Un deslizamiento en el touchpad tambien lo dispara
        Engine.TouchDaydream(new Vector2(0.2f, 0.5f));
        Engine.Step();
        // The touch moves from x 0.2 to 0.9 at the same height, a horizontal swipe, and launches a
        // second 300-damage missile: 1000 - 600.
        Engine.TouchDaydream(new Vector2(0.9f, 0.5f));
        Engine.ReleaseDaydreamTouch();
        Engine.StepSeconds(1);
        Assert.Equal(1000 - 600, _torreta._vida);

        _m.mira.mode = Crosshair3D.CrosshairMode.FixedDepth;
        Engine.Step();
        // In FixedDepth mode the crosshair is placed 30 units along world forward from the eyes.
        Assert.Equal(_m.ojos.position + Vector3.forward * 30, _m.mira.transform.position);
    }

    [Fact]
    public void CompuertaDisparable()
    {
        // The gate sits on the enemy layer 30 m ahead with a 10 x 10 x 1 box. Its animator only
        // leaves Cerrada through the Abrir trigger.
        Mundo m = null;
        CompuertaDisparable compuerta = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear(true);
            m.jugador._mode = PlayerControl.ControlMode.NoControl;
            m.CrearArmas();
            compuerta = new GameObject("Compuerta").AddComponent<CompuertaDisparable>();
            compuerta.gameObject.layer = Mundo.CapaEnemigo;
            compuerta.transform.position = new Vector3(0, 50, 30);
            compuerta.gameObject.AddComponent<BoxCollider>().size = new Vector3(10, 10, 1);
            compuerta.gameObject.AddComponent<Animator>().runtimeAnimatorController =
                new RuntimeAnimatorController().State("Cerrada").State("Abierta").OnTrigger("Abrir", "Abierta");
            compuerta.gameObject.AddComponent<AudioSource>().clip = AudioClip.Create("Puerta", 44100, 1, 44100, false);
        });
        Engine.StepSeconds(0.2f);
        Engine.PressKey(KeyCode.Space);
        Engine.StepSeconds(0.6f);
        Engine.ReleaseKey(KeyCode.Space);
        Engine.StepSeconds(0.5f);
        // About 0.6 s of fire followed by 0.5 s of waiting is expected to open the gate: the
        // Abierta state, the collider off and the door sound playing.
        Assert.True(compuerta.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Abierta"));
        Assert.False(compuerta.GetComponent<Collider>().enabled);
        Assert.True(compuerta.GetComponent<AudioSource>().isPlaying);
    }
}
