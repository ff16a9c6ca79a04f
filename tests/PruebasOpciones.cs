/*
 * Drives two options-menu components through the test engine. The player-name editor is checked
 * for uppercase display, a length cap and saving to PlayerPrefs on every edit. The volume setup is
 * checked for mixer values taken from PlayerPrefs or the start snapshot, and for a linear
 * slider-to-decibel mapping.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class PruebasOpciones : PruebaMotor
{
    [Fact]
    public void NombreDelJugador()
    {
        PlayerPrefs.SetString("PlayerName", "ana");
        PlayerName nombre = null;
        Engine.Build(() =>
        {
            TextMesh texto = Crear<TextMesh>("Nombre");
            nombre = texto.gameObject.AddComponent<PlayerName>();
            // With a cap of five, "ANA" takes B and C, and the third Agrega is expected to be
            // dropped.
            nombre._maxCaracteres = 5;
        });
        Engine.Step();
        Assert.Equal("ANA", nombre._text.text);

        nombre.Agrega("B");
        nombre.Agrega("C");
        nombre.Agrega("D");
        Assert.Equal("ANABC", nombre._text.text);
        Assert.Equal("ANABC", PlayerPrefs.GetString("PlayerName"));

        nombre.Borra();
        Assert.Equal("ANAB", PlayerPrefs.GetString("PlayerName"));
        // Six deletes on the four letters of "ANAB" go past empty, so extra Borra calls on an
        // empty name must leave it empty.
        for (int i = 0; i < 6; i++) nombre.Borra();
        Assert.Equal("", nombre._text.text);
    }

    [Fact]
    public void Volumen()
    {
        PlayerPrefs.SetFloat("musicVolume", -10);
        AudioMixer mezclador = new AudioMixer();
        AudioMixerSnapshot inicio = new AudioMixerSnapshot(mezclador, new Dictionary<string, float> { { "Master", -5 } });
        VolumeControl control = null;
        Slider slider = null;
        Engine.Build(() =>
        {
            VolumeManager volumen = Crear<VolumeManager>("Volumen");
            volumen._audioMixer = mezclador;
            Crear<AudioSnapshotManager>("Snapshot")._snapshotAtStart = inicio;
            slider = Crear<Slider>("Slider");
            control = slider.gameObject.AddComponent<VolumeControl>();
            control._audioMixer = mezclador;
            control._centroVolumen = -10;
            // The asserts below fit volume = centre + (normalized - 0.5) * range. The saved -10
            // gives 0.5, 0.75 gives -10 + 0.25 * 40 = 0, and 0 gives -10 - 20 = -30.
            control._rangoVolumen = 40;
        });
        Engine.Step();

        float valor;
        Assert.True(mezclador.GetFloat("musicVolume", out valor));
        Assert.Equal(-10, valor);
        Assert.True(mezclador.GetFloat("fxVolume", out valor));
        Assert.Equal(0, valor);
        // With no saved fxVolume, 0 is expected in the mixer and written back to PlayerPrefs, so
        // the default 99 must not come back.
        Assert.Equal(0, PlayerPrefs.GetFloat("fxVolume", 99));
        Assert.True(mezclador.GetFloat("Master", out valor));
        Assert.Equal(-5, valor);
        Assert.Equal(0.5f, slider.normalizedValue, 4);

        slider.normalizedValue = 0.75f;
        control.SliderToVolume();
        Assert.Equal(0, PlayerPrefs.GetFloat("musicVolume"), 4);
        Assert.True(mezclador.GetFloat("musicVolume", out valor));
        Assert.Equal(0, valor, 4);

        slider.normalizedValue = 0;
        control.SliderToVolume();
        Assert.Equal(-30, PlayerPrefs.GetFloat("musicVolume"), 4);
    }
}
