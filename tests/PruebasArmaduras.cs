/*
 * Tests armour upgrades and the armour selector scenes. Armadura builds an armour prefab with
 * upgrade children: coins for shield, total distance for energy, and enemies plus total enemies
 * for weapon. It gives two per-level values for each stat. Partida makes a player with a mission
 * number, coins, a z position and kills, then feeds it to ActualizaMejoras, which returns the
 * shield, energy and weapon results. Mejoras runs several games in a row on one armour and checks
 * levels, saved totals and info text in two languages. SelectorDeArmaduras builds a selector
 * scene, steps time through its animations, browses and equips, then builds a second scene to
 * check what the equip choice reaches.
 */
using System.Linq;
using SmartLocalization;
using UnityEngine;
using VRStandardAssets.Utils;
using Xunit;

public class PruebasArmaduras : PruebaMotor
{
    /// <summary>
    /// Each upgrade is parented under its armour.
    /// </summary>
    static T Mejora<T>(Armadura armadura, string nombre) where T : IMejoraArmadura
    {
        T mejora = new GameObject(nombre).AddComponent<T>();
        mejora.transform.parent = armadura.transform;
        return mejora;
    }

    static Armadura Armadura(string id)
    {
        Armadura a = Engine.Prefab(id).AddComponent<Armadura>();
        a._nameID = id;
        a._descriptionID = "ACCOMPLISHED";
        // The selector checks later show values are read by level. Shield level 1 gives the bar
        // 0.3, which is _armadura[1]. Energy level 0 gives 500/1000, which is 0.5.
        a._armadura = new float[] { 0.1f, 0.3f };
        a._vidaMáxima = new float[] { 500, 700 };
        a._danioDeArma = new float[] { 20, 30 };
        a._mejorasShield = new IMejoraArmadura[] { Mejora<MejoraArmaduraMonedas>(a, id + "Monedas") };
        a._mejorasEnergy = new IMejoraArmadura[] { Mejora<MejoraArmaduraDistanciaTotal>(a, id + "Distancia") };
        a._mejorasWeapon = new IMejoraArmadura[] { Mejora<MejoraArmaduraEnemigos>(a, id + "Enemigos"), Mejora<MejoraArmaduraEnermigosTotal>(a, id + "EnemigosTotal") };
        ((MejoraArmaduraMonedas)a._mejorasShield[0])._monedasObjetivo = 5;
        ((MejoraArmaduraDistanciaTotal)a._mejorasEnergy[0])._distanciaObjetivo = 300;
        ((MejoraArmaduraEnemigos)a._mejorasWeapon[0])._enemigosObjetivo = 2;
        ((MejoraArmaduraEnermigosTotal)a._mejorasWeapon[1])._enemigosObjetivo = 5;
        return a;
    }

    /// <summary>
    /// z stands in for the distance covered in the game.
    /// </summary>
    static bool[] Partida(Armadura a, int mision, int monedas, float z, int enemigos)
    {
        PlayerControl p = Engine.Prefab("Jugador").AddComponent<PlayerControl>();
        p._misionNumber = mision;
        p._cantidadMonedas = monedas;
        p._enemigosDestruidos = enemigos;
        p.transform.position = new Vector3(0, 0, z);
        return a.ActualizaMejoras(p);
    }

    [Fact]
    public void Mejoras()
    {
        Armadura a = Armadura("ARMOR_1");
        // Mission 1, 3 coins (below 5), 200 m (below 300), 2 kills (meets 2): only the weapon
        // upgrade is met. The energy text shows 300-200 = 100 m left. The total-enemies text still
        // shows 5, so this game's 2 kills did not count toward it.
        Assert.Equal(new[] { false, false, true }, Partida(a, 1, 3, 200, 2));
        Assert.Equal(new[] { 0, 0, 1 }, new[] { a.GetShieldLvl(), a.GetEnergyLvl(), a.GetWeaponLvl() });
        // The saved distance is stored under the upgrade object's name.
        Assert.Equal(200, PlayerPrefs.GetInt("ARMOR_1Distancia"));
        Assert.Equal("FLY\n100M\nMORE\nIN MISSION 1", a._mejorasEnergy[0].GetInfo());
        Assert.Equal("DESTROY\n5\nENEMIES\nMORE\nIN MISSION 1", a._mejorasWeapon[1].GetInfo());

        // 6 coins reaches 5, so the shield is met. 200 + 150 = 350 m reaches 300, so the energy is
        // met. 3 kills leave the total at 3 of 5, so the weapon is not met.
        Assert.Equal(new[] { true, true, false }, Partida(a, 1, 6, 150, 3));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { a.GetShieldLvl(), a.GetEnergyLvl(), a.GetWeaponLvl() });
        // After switching to "es", the same upgrade gives Spanish text, with 5 - 3 = 2 kills left.
        LanguageManager.Instance.ChangeLanguage("es");
        Assert.Equal("DESTRUYE\n2\nENEMIGOS\nMÁS\nEN MISIÓN 1", a._mejorasWeapon[1].GetInfo());

        // Otra mision no cuenta; el total guardado si, y una copia conserva los niveles de su prefab
        Assert.Equal(new[] { false, false, false }, Partida(a, 2, 10, 500, 10));
        // 2 more kills bring the saved total to 5, even though this game has 0 coins and 0 m.
        Assert.Equal(new[] { false, false, true }, Partida(a, 1, 0, 0, 2));
        // The copy reports weapon level 2, the same as its prefab.
        Assert.Equal(2, Object.Instantiate(a).GetWeaponLvl());
    }

    [Fact]
    public void SelectorDeArmaduras()
    {
        // These start as null and are set inside the Build lambdas, so the asserts read what the
        // scene made.
        SelectorArmaduras selector = null;
        SelectorMano mano = null;
        RellenaMejorasLoading loading = null;
        ManagerArmadura armaduras = null;
        Armadura a1 = Armadura("ARMOR_1"), a2 = Armadura("Locucion01");
        a2._brazos = Engine.Prefab("Brazos2");
        a2._brazos.AddComponent<Animator>();
        // The shield level is saved before the scene is built, so ARMOR_1 shows shield level 1.
        PlayerPrefs.SetInt("ARMOR_1ShieldLvl", 1);
        // Each call builds a new two-icon set, so no two fields share icons.
        System.Func<IconosMejora> iconos = () =>
        {
            IconosMejora i = Crear<IconosMejora>("Iconos");
            i._iconos = new[] { new GameObject("I1"), new GameObject("I2") };
            return i;
        };
        System.Func<string, TextMesh> texto = n => Crear<TextMesh>(n);
        Engine.Build(() =>
        {
            GameObject singleton = new GameObject("SingletonEntreEscenas");
            singleton.AddComponent<SingletonEntreEscenas>();
            armaduras = singleton.AddComponent<ManagerArmadura>();
            armaduras._armaduras = new[] { a1, a2 };
            selector = Crear<SelectorArmaduras>("Selector");
            // Esconder runs for 1.2 and ends in Escondido; Mostrar runs for 0.5 and returns to
            // Idle.
            selector.gameObject.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController().State("Idle")
                .State("Esconder", 1.2f, "Escondido").State("Escondido").State("Mostrar", 0.5f, "Idle")
                .OnTrigger("Esconder", "Esconder").OnTrigger("Mostrar", "Mostrar");
            selector._posicionArmadura = Crear<Transform>("Posicion");
            selector._armaduraName = Crear<LocalizedTextBeltarel>("Nombre");
            selector._armaduraDescription = Crear<LocalizedTextBeltarel>("Descripcion");
            selector._armaduraName._textMesh = texto("NombreTexto");
            selector._armaduraDescription._textMesh = texto("DescripcionTexto");
            selector._shieldMission = texto("S");
            selector._energyMission = texto("E");
            selector._weaponMission = texto("W");
            selector._shieldMissionComplete = texto("SC");
            selector._energyMissionComplete = texto("EC");
            selector._weaponMissionComplete = texto("WC");
            selector._barraShield = Crear<BarraDeEstadisticas>("BarraS");
            selector._barraEnergy = Crear<BarraDeEstadisticas>("BarraE");
            selector._barraWeapon = Crear<BarraDeEstadisticas>("BarraW");
            selector._barraEnergy._valorMaximo = 1000;
            selector._iconosStatsShield = iconos();
            selector._iconosStatsEnergy = iconos();
            selector._iconosStatsWeapon = iconos();
            selector._iconosShield = iconos();
            selector._iconosEnergy = iconos();
            selector._iconosWeapon = iconos();
            selector._botonEquipar = Crear<BotonEquipar>("Equipar");
            selector._botonEquipar._interactiveItems = Crear<VRInteractiveItem>("Item");
            selector._botonEquipar._botonEquipar = new GameObject("BotonEquipar");
            selector._botonEquipar._textoEquipada = new GameObject("Equipada");
            selector._mecanismoArmadura = Crear<AudioSource>("Mecanismo");
        });
        // No armour has been placed 4.5 s after the build, but it appears by 7.5 s.
        Engine.StepSeconds(4.5f);
        Assert.Equal(0, selector._posicionArmadura.childCount);
        Engine.StepSeconds(3);

        // La equipada, con su nombre, estadisticas de su nivel, iconos y textos de mejora
        Assert.Equal("ARMOR_1(Clone)", selector._posicionArmadura.GetChild(0).name);
        Assert.Equal(LanguageManager.Instance.GetTextValue("ACCOMPLISHED"), selector._armaduraDescription._textMesh.text);
        // Shield level 1 gives 0.3, the value of _armadura[1].
        Assert.Equal(0.3f, selector._barraShield.transform.localScale.x, 3);
        // Energy level 0 gives 500 divided by _valorMaximo 1000, which is 0.5.
        Assert.Equal(0.5f, selector._barraEnergy.transform.localScale.x, 3);
        // At shield level 1, the first icon is on and the second is off.
        Assert.True(selector._iconosStatsShield._iconos[0].activeSelf && !selector._iconosStatsShield._iconos[1].activeSelf);
        // The shield has one upgrade and is at level 1, so its mission text is empty and its
        // completed text is filled.
        Assert.Equal(new[] { "", "ACCOMPLISHED" }, new[] { selector._shieldMission.text, selector._shieldMissionComplete.text });
        // This test saved no distance, so the full 300 m is left.
        Assert.Equal("FLY\n300M\nMORE\nIN MISSION 1", selector._energyMission.text);
        // ARMOR_1 is the equipped armour, so the "equipped" label shows.
        Assert.True(selector._botonEquipar._textoEquipada.activeSelf);

        // Siguiente y Anterior dentro de los limites
        selector.Siguiente();
        Engine.StepSeconds(2.5f);
        // A second Siguiente with only two armours still leaves the index at 1, the last one.
        selector.Siguiente();
        Engine.StepSeconds(2.5f);
        Assert.Equal(1, selector._indiceActual);
        // Single also checks that the earlier armour's clone was removed.
        Assert.Equal("Locucion01(Clone)", selector._posicionArmadura.Cast<Transform>().Single().name);
        Assert.Equal("Locucion01_en", selector._armaduraName._textMesh.text);
        // This armour is not equipped, so the equip button shows instead.
        Assert.True(selector._botonEquipar._botonEquipar.activeSelf);

        // Equiparla: la proxima escena la usa, en las manos y en la pantalla de carga
        selector._botonEquipar._interactiveItems.Click();
        // The click on the item equips the shown armour, index 1.
        Assert.Equal(1, armaduras.GetIndiceEquipado());
        Assert.True(selector._botonEquipar._textoEquipada.activeSelf);
        // A second Build acts as the next scene, reading the equip choice kept by the singleton's
        // ManagerArmadura.
        Engine.Build(() =>
        {
            ManagerReferencias referencias = Crear<ManagerReferencias>("Referencias");
            mano = Crear<SelectorMano>("Mano");
            mano._managerReferencias = referencias;
            mano._posicionManos = Crear<Transform>("Manos");
            loading = Crear<RellenaMejorasLoading>("Loading");
            loading._shieldMission = texto("S");
            loading._energyMission = texto("E");
            loading._weaponMission = texto("W");
            loading._shieldMissionComplete = texto("SC");
            loading._energyMissionComplete = texto("EC");
            loading._weaponMissionComplete = texto("WC");
            loading._iconosShield = iconos();
            loading._iconosEnergy = iconos();
            loading._iconosWeapon = iconos();
        });
        // One step lets the hands spawn the equipped armour's arms and hand their Animator to
        // ManagerReferencias.
        Engine.Step();
        Assert.Equal("Brazos2(Clone)", mano._managerReferencias._animatorManos.name);
        // The loading screen shows Locucion01's shield goal of 5, its upgrade still at level 0.
        Assert.Equal("GET\n5\nCAPSULES\nIN MISSION 1", loading._shieldMission.text);
        selector.Anterior();
        selector.Anterior();
        // Two Anterior calls from index 1 stop at 0, the first armour.
        Engine.StepSeconds(2.5f);
        Assert.Equal(0, selector._indiceActual);
    }
}
