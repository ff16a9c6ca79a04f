using System.Linq;
using UnityEngine;
using Xunit;

public class PruebasMundo : PruebaMotor
{
    static Transform Hijo(string nombre, Transform padre, Vector3 posicion)
    {
        Transform t = Crear<Transform>(nombre, padre);
        t.localPosition = posicion;
        return t;
    }

    static BloqueSimple Simple(string nombre, float[] probabilidades, params float[][] multiprobabilidades)
    {
        BloqueSimple b = Mundo.Bloque<BloqueSimple>(nombre);
        b._probabilidades = probabilidades;
        b._multiprobabilidades = multiprobabilidades.Select(p => new BloqueProbabilidad(p)).ToArray();
        return b;
    }

    [Fact]
    public void J19_RutaSinFin()
    {
        Mundo m = null;
        CintaTransportadoraBifurcacion cinta = null;
        BloqueBifurcacion f = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            m.jugador._velocidadMaxKMH = 90;
            cinta = m.CrearRuta(true);
            cinta._tiempoVida = 2;
            ManagerDificultad.instance._distanciasDificultad = new float[] { 60 };
            BloqueSimple s0 = Simple("S0", new float[] { 1, 0 }, new float[] { 1, 0 }, new float[] { 0, 1 });
            BloqueSimple s1 = Simple("S1", new float[] { 1 });
            f = Mundo.Bloque<BloqueBifurcacion>("F");
            f._bifurcacionPoints = new[] { Hijo("Izquierda", f.transform, new Vector3(-30, 0, 50)), Hijo("Derecha", f.transform, new Vector3(5, 0, 50)) };
            f._nextPoints = f._bifurcacionPoints;
            f._targetAntesBifurcacion = f._ultimoRuta;
            f._rutasBifurcacion = f._bifurcacionPoints.Select(p => Hijo("Ruta", p, Vector3.zero)).ToArray();
            foreach (Transform ruta in f._rutasBifurcacion) Hijo("Objetivo", ruta, new Vector3(0, 50, 10)).gameObject.AddComponent<RutaTarget>();
            s0._posiblesBloques = new BloquePadre[] { s1, f };
            s1._posiblesBloques = f._posiblesBloques = new BloquePadre[] { s0 };
            f._probabilidades = new float[] { 1 };
            cinta._BloquesIniciales = new BloquePadre[] { s0 };
        });
        Engine.Step();
        Assert.Equal(new[] { "S0(Clone)", "S1(Clone)", "S0(Clone)" }, cinta._MisBloques.Select(b => b.name));
        Assert.Equal(new[] { 0f, 50, 100 }, cinta._MisBloques.Select(b => b.transform.position.z));
        Assert.Equal(cinta._MisBloques[0]._primerRuta, cinta._compi._nextTarget);
        Assert.Equal(cinta._MisBloques[1]._primerRuta, cinta._MisBloques[0]._ultimoRuta._nextTarget);

        // Pasado un bloque se añade otro al final y el viejo desaparece despues
        Engine.StepSeconds(4);
        Assert.Equal(150, cinta._MisBloques.Max(b => b.transform.position.z));
        Engine.StepSeconds(2);
        Assert.DoesNotContain(Engine.Objects("S0(Clone)"), b => b.transform.position.z == 0);
        Assert.InRange(cinta._compi._velocidadMS, m.jugador._velocidadVuelo - 10, m.jugador._velocidadVuelo + 10);
        Assert.True(cinta._compi.transform.position.z > 30);

        // Con la dificultad de la distancia recorrida llega la bifurcacion; se sigue la rama a la que se acerca
        Engine.StepSeconds(2);
        Assert.Equal(250, Engine.Objects("F(Clone)").Single().transform.position.z);
        Engine.StepSeconds(5);
        Assert.Equal(5, cinta._MisBloques[1].transform.position.x);
        Assert.Equal("Objetivo", cinta._compi._nextTarget.name);
        Assert.Equal(5, cinta._compi._nextTarget.transform.position.x);

        // El compañero se para en una parada
        RutaTarget parada = Crear<RutaTarget>("Parada");
        parada._tipo = RutaTarget.TipoTarget.Parada;
        parada.transform.position = cinta._compi.transform.position + cinta._compi.transform.forward * 2;
        cinta._compi._nextTarget = parada;
        Engine.StepSeconds(0.5f);
        Assert.False(cinta._compi._animator.GetBool("Volando"));
    }

    [Fact]
    public void J19_CintaTransportadora()
    {
        Mundo m = null;
        CintaTransportadora cinta = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            Bloque[] bloques = new[] { "A", "B" }.Select(n =>
            {
                Bloque b = Engine.Prefab(n).AddComponent<Bloque>();
                Hijo("Next", b.transform, new Vector3(0, 0, 50));
                Transform ruta = Hijo("RutaCompi", b.transform, Vector3.zero);
                Hijo("R0", ruta, new Vector3(0, 50, 0)).gameObject.AddComponent<RutaTarget>();
                Hijo("R1", ruta, new Vector3(0, 50, 50)).gameObject.AddComponent<RutaTarget>();
                b._probabilidades = new float[] { 1 };
                return b;
            }).ToArray();
            bloques[0]._posiblesBloques = new[] { bloques[1] };
            bloques[1]._posiblesBloques = new[] { bloques[0] };
            cinta = Crear<CintaTransportadora>("Cinta");
            cinta._BloquesIniciales = new[] { bloques[0] };
            cinta._numeroBloques = 3;
            cinta._tiempoVida = 1;
            cinta._player = m.jugador.gameObject;
            cinta._compi = Crear<StatePatternCompi>("Compi");
            cinta._compi._playerControl = m.jugador;
            cinta._compi._animator = cinta._compi.gameObject.AddComponent<Animator>();
        });
        Engine.Step();
        Transform[] hijos = cinta.transform.Cast<Transform>().ToArray();
        Assert.Equal(new[] { "A(Clone)", "B(Clone)", "A(Clone)" }, hijos.Select(h => h.name));
        Assert.Equal(100, hijos[2].position.z);
        Assert.Equal(hijos[1].Find("RutaCompi").GetChild(0).GetComponent<RutaTarget>(), hijos[0].Find("RutaCompi").GetChild(1).GetComponent<RutaTarget>()._nextTarget);
        Assert.Equal(hijos[0].Find("RutaCompi").GetChild(0).GetComponent<RutaTarget>(), cinta._compi._nextTarget);
        Engine.StepSeconds(4);
        Assert.Equal(new[] { 50f, 100, 150 }, cinta.transform.Cast<Transform>().Select(h => h.position.z));
    }
}
