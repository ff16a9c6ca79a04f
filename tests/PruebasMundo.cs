/*
 * Builds small generated worlds and checks how they change over simulated time. The checks cover
 * an endless route of weighted blocks with a bifurcation, a plain conveyor of alternating blocks,
 * obstacle generators filling an occupancy matrix, spheres editing an obstacle's cells, and
 * visibility and mesh level by distance to the player. Each test assembles prefabs and components
 * in Engine.Build, steps frames, and asserts on names, positions and renderer state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PruebasMundo : PruebaMotor
{
    /// <summary>
    /// Builds a BloqueSimple prefab with plain weights over _posiblesBloques and wraps each extra
    /// array in a BloqueProbabilidad.
    /// </summary>
    static BloqueSimple Simple(string nombre, float[] probabilidades, params float[][] multiprobabilidades)
    {
        BloqueSimple b = Mundo.Bloque<BloqueSimple>(nombre);
        b._probabilidades = probabilidades;
        b._multiprobabilidades = multiprobabilidades.Select(p => new BloqueProbabilidad(p)).ToArray();
        return b;
    }

    [Fact]
    public void RutaSinFin()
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
            cinta._numeroBloques = 4;
            // S0 offers S1 and F. Its plain weights and first extra weights select F, and its
            // second extra weights select S1, which is what happens after S0 once distance has
            // been covered.
            BloqueSimple s0 = Simple("S0", new float[] { 0, 1 }, new float[] { 0, 1 }, new float[] { 1, 0 });
            BloqueSimple s1 = Simple("S1", new float[] { 1 });
            f = Mundo.Bloque<BloqueBifurcacion>("F");
            // Two branch points 50 ahead, at x -30 and x 5. Each gets a Ruta child holding a
            // RutaTarget named Objetivo, 50 up and 10 ahead.
            f._bifurcacionPoints = new[] { Mundo.Hijo("Izquierda", f.transform, new Vector3(-30, 0, 50)), Mundo.Hijo("Derecha", f.transform, new Vector3(5, 0, 50)) };
            f._nextPoints = f._bifurcacionPoints;
            f._targetAntesBifurcacion = f._ultimoRuta;
            f._rutasBifurcacion = f._bifurcacionPoints.Select(p => Mundo.Hijo("Ruta", p, Vector3.zero)).ToArray();
            foreach (Transform ruta in f._rutasBifurcacion) Mundo.Hijo("Objetivo", ruta, new Vector3(0, 50, 10)).gameObject.AddComponent<RutaTarget>();
            s0._posiblesBloques = new BloquePadre[] { s1, f };
            s1._posiblesBloques = f._posiblesBloques = new BloquePadre[] { s0 };
            f._probabilidades = new float[] { 1 };
            cinta._BloquesIniciales = new BloquePadre[] { s0 };
        });
        // Al inicio la dificultad trae la bifurcacion tras el primer bloque, y la cinta se detiene en ella
        Engine.Step();
        // Only two of the four slots are filled, and the later slots stay null until a branch is
        // taken.
        Assert.Equal(new[] { "S0(Clone)", "F(Clone)", null, null }, cinta._MisBloques.Select(b => b?.name));
        Assert.Equal(50, cinta._MisBloques[1].transform.position.z);
        // The companion starts on S0's first target, and S0's last target leads to F's first, so
        // targets chain across blocks.
        Assert.Equal(cinta._MisBloques[0]._primerRuta, cinta._compi._nextTarget);
        Assert.Equal(cinta._MisBloques[1]._primerRuta, cinta._MisBloques[0]._ultimoRuta._nextTarget);

        // Se sigue la rama a la que se acerca, con la dificultad de la distancia recorrida
        Engine.StepSeconds(5);
        Assert.Equal(new[] { "F(Clone)", "S0(Clone)", "S1(Clone)", "S0(Clone)" }, cinta._MisBloques.Select(b => b.name));
        // The next block sits at the right branch point: F's z of 50 plus the branch's 50 gives z
        // 100, and x is 5.
        Assert.Equal(new[] { 5f, 100 }, new[] { cinta._MisBloques[1].transform.position.x, cinta._MisBloques[1].transform.position.z });
        Assert.Equal("Objetivo", cinta._compi._nextTarget.name);
        Assert.Equal(5, cinta._compi._nextTarget.transform.position.x);

        // Pasado un bloque se añade otro al final y el viejo desaparece despues
        Engine.StepSeconds(1);
        Assert.Equal(250, cinta._MisBloques.Max(b => b.transform.position.z));
        Engine.StepSeconds(2);
        // F's clone is gone two seconds after it is left behind, in line with _tiempoVida 2.
        Assert.Empty(Engine.Objects("F(Clone)"));
        Assert.InRange(cinta._compi._velocidadMS, m.jugador._velocidadVuelo - 10, m.jugador._velocidadVuelo + 10);
        Assert.True(cinta._compi.transform.position.z > 30);

        // El compañero se para en una parada
        RutaTarget parada = Crear<RutaTarget>("Parada");
        parada._tipo = RutaTarget.TipoTarget.Parada;
        // A stop target placed 2 units straight ahead of the companion. Half a second later its
        // Volando bool is false.
        parada.transform.position = cinta._compi.transform.position + cinta._compi.transform.forward * 2;
        cinta._compi._nextTarget = parada;
        Engine.StepSeconds(0.5f);
        Assert.False(cinta._compi._animator.GetBool("Volando"));
    }

    [Fact]
    public void CintaTransportadora()
    {
        Mundo m = null;
        CintaTransportadora cinta = null;
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            Bloque[] bloques = new[] { "A", "B" }.Select(n =>
            {
                // A and B are identical: a Next point 50 ahead, and a RutaCompi route with targets
                // 50 up at the block's start and 50 ahead.
                Bloque b = Engine.Prefab(n).AddComponent<Bloque>();
                Mundo.Hijo("Next", b.transform, new Vector3(0, 0, 50));
                Transform ruta = Mundo.Hijo("RutaCompi", b.transform, Vector3.zero);
                Mundo.Hijo("R0", ruta, new Vector3(0, 50, 0)).gameObject.AddComponent<RutaTarget>();
                Mundo.Hijo("R1", ruta, new Vector3(0, 50, 50)).gameObject.AddComponent<RutaTarget>();
                b._probabilidades = new float[] { 1 };
                return b;
            }).ToArray();
            // Each block leads only to the other, so the belt alternates A, B, A.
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
            Crear<CintaTransportadora>("SinBloques")._crearAlInicio = false;
        });
        Engine.Step();
        Transform[] hijos = cinta.transform.Cast<Transform>().ToArray();
        Assert.Equal(new[] { "A(Clone)", "B(Clone)", "A(Clone)" }, hijos.Select(h => h.name));
        // Each block starts at the previous block's Next point, giving z 0, 50 and 100.
        Assert.Equal(100, hijos[2].position.z);
        Assert.Equal(hijos[1].Find("RutaCompi").GetChild(0).GetComponent<RutaTarget>(), hijos[0].Find("RutaCompi").GetChild(1).GetComponent<RutaTarget>()._nextTarget);
        Assert.Equal(hijos[0].Find("RutaCompi").GetChild(0).GetComponent<RutaTarget>(), cinta._compi._nextTarget);
        // After six seconds the blocks sit at 100, 150 and 200, so two old blocks were dropped and
        // two added at the far end.
        Engine.StepSeconds(6);
        Assert.Equal(new[] { 100f, 150, 200 }, cinta.transform.Cast<Transform>().Select(h => h.position.z));
    }

    /// <summary>
    /// Obstacle prefab whose occupied cells are given as offsets. Largo takes two cells along x,
    /// and Corto takes one.
    /// </summary>
    static Obstaculo Obstaculo(string nombre, params Vector3[] ocupacion)
    {
        Obstaculo o = Engine.Prefab(nombre).AddComponent<Obstaculo>();
        o.ocupacion = ocupacion.ToList();
        return o;
    }

    [Fact]
    public void Obstaculos()
    {
        MatrizGeneracionAleatoria matriz = null;
        GeneradorSinOcupacion siempre = null, nunca = null;
        GeneradorIntermitente intermitente = null;
        Obstaculo conEsferas = null;
        Engine.Build(() =>
        {
            Mundo m = Mundo.Crear();
            m.jugador._mode = PlayerControl.ControlMode.NoControl;
            Crear<ManagerDificultad>("ManagerDificultad")._distanciasDificultad = new float[] { 100 };
            Obstaculo largo = Obstaculo("Largo", Vector3.zero, Vector3.right), corto = Obstaculo("Corto", Vector3.zero);
            matriz = Crear<MatrizGeneracionAleatoria>("Matriz");
            // A 3 by 1 by 3 grid of cells, 2 units each.
            matriz._dimensiones = new Vector3(3, 1, 3);
            matriz._dimensionesEscala = new Vector3(2, 2, 2);
            for (int i = 0; i < 5; i++)
            {
                // Four space generators and one point generator, all weighted so that the plain
                // weights choose Largo.
                IGenerador g = i < 4 ? Crear<GeneradorObstaculoEnEspacio>("Espacio", matriz.transform) : Crear<GeneradorObstaculoEnPuntoConcreto>("Punto", matriz.transform);
                g._posiblesElementos = new[] { largo, corto };
                g._probabilidades = new float[] { 1, 0 };
                g._multiprobabilidades = new[] { new ElementoProbabilidad(new float[] { 1, 0 }), new ElementoProbabilidad(new float[] { 0, 1 }) };
                if (g is GeneradorObstaculoEnEspacio) ((GeneradorObstaculoEnEspacio)g)._limiteMaxRango = new Vector3(1, 0, 2);
            }
            Transform[] elementos = { corto.transform };
            siempre = Crear<GeneradorSinOcupacion>("Siempre");
            nunca = Crear<GeneradorSinOcupacion>("Nunca");
            intermitente = Crear<GeneradorIntermitente>("Intermitente");
            intermitente.transform.position = new Vector3(0, 50, 100);
            intermitente._distanciaInicio = 50;
            intermitente._tiempoEntreGeneraciones = new Vector2(0.5f, 0.5f);
            foreach (GeneradorSinOcupacion g in new[] { siempre, nunca, intermitente })
            {
                g._posiblesElementos = elementos;
                g._probabilidades = new float[] { 1 };
            }
            // nunca is set to always leave a gap, so it places nothing, while siempre places one
            // Corto.
            nunca._probabilidadDeHueco = 100;
            conEsferas = Crear<Obstaculo>("ConEsferas");
            conEsferas.ocupacion = new System.Collections.Generic.List<Vector3> { Vector3.zero };
            CreadorMatrizOcupacion creador = conEsferas.gameObject.AddComponent<CreadorMatrizOcupacion>();
            creador._dimensionesMax = Vector3.right;
            creador._dimensionesEscala = Vector3.one;
            creador._esferaOcupacion = Engine.Prefab("Esfera").AddComponent<EsferaOcupacion>();
            creador._esferaOcupacion.gameObject.AddComponent<MeshRenderer>();
        });
        Engine.Step(3);

        // Cada generador pone el obstaculo elegido por peso donde cabe, marcando sus celdas, sin solaparse
        Obstaculo[] puestos = matriz.GetComponentsInChildren<Obstaculo>();
        // The five generators end up with two or three Largo obstacles placed.
        Assert.InRange(puestos.Length, 2, 3);
        Assert.All(puestos, o => Assert.Equal("Largo(Clone)", o.name));
        int marcadas = 0;
        foreach (bool celda in matriz._matrizOcupacion) if (celda) marcadas++;
        // Two marked cells per Largo, each on a different z row, shows that cells were recorded
        // without overlap.
        Assert.Equal(2 * puestos.Length, marcadas);
        Assert.Equal(puestos.Length, puestos.Select(o => o.transform.position.z).Distinct().Count());

        Assert.Equal(1, siempre.transform.childCount);
        Assert.Equal(0, nunca.transform.childCount);
        Assert.Equal(0, intermitente.transform.childCount);
        // Intermitente sits at z 100 with a start distance of 50 and spawns nothing until the
        // player moves to z 60, 40 away. Then 1.2 s at a fixed 0.5 s interval gives three
        // children.
        ManagerReferencias.instance._playerControl.transform.position = new Vector3(0, 50, 60);
        Engine.StepSeconds(1.2f);
        Assert.Equal(3, intermitente.transform.childCount);

        // Las esferas de ocupacion editan las celdas del obstaculo
        EsferaOcupacion[] esferas = conEsferas.GetComponentsInChildren<EsferaOcupacion>();
        Assert.Equal(new[] { true, false }, esferas.Select(e => e._seleccionada));
        Assert.Equal(Color.green, esferas[0].GetComponent<Renderer>().material.color);
        esferas[0]._seleccionada = false;
        esferas[1]._seleccionada = true;
        Engine.Step();
        // Swapping the selection rewrites ocupacion to the selected cell only and turns the
        // deselected sphere red.
        Assert.Equal(new[] { Vector3.right }, conEsferas.ocupacion);
        Assert.Equal(Color.red, esferas[0].GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void VisibilidadPorDistanciaYLOD()
    {
        Mundo m = null;
        DesactivaLejano lejano = null;
        LOD lod = null;
        LODParaSkinned skinned = null;
        LODParaSkinned2 skinned2 = null;
        Mesh[] mallas = { new Mesh(), new Mesh(), new Mesh() };
        Engine.Build(() =>
        {
            m = Mundo.Crear();
            m.jugador._mode = PlayerControl.ControlMode.NoControl;
            lejano = Crear<DesactivaLejano>("Lejano");
            lejano.transform.position = new Vector3(0, 50, 200);
            lejano._distancia = 50;
            foreach (string n in new[] { "Roca", "Default", "Dummy" })
                Crear<MeshRenderer>(n == "Dummy" ? "Dummy" : "Pieza", lejano.transform).sharedMaterial = new Material(n);
            lod = Crear<LOD>("LOD");
            lod.gameObject.AddComponent<MeshFilter>();
            skinned = Crear<LODParaSkinned>("Skinned");
            skinned.gameObject.AddComponent<SkinnedMeshRenderer>();
            skinned2 = Crear<LODParaSkinned2>("Skinned2");
            // The level renderers carry their own bones, and the check below shows skinned2 remaps
            // them to its local Hueso.
            Crear<SkinnedMeshRenderer>("Malla", skinned2.transform);
            Crear<Transform>("Hueso", skinned2.transform);
            skinned2._mallas = mallas.Select(malla =>
            {
                SkinnedMeshRenderer r = Crear<SkinnedMeshRenderer>("Nivel");
                r.sharedMesh = malla;
                r.bones = new[] { Crear<Transform>("Hueso") };
                return r;
            }).ToArray();
            lod._mallas = skinned._mallas = mallas;
            // All three LOD components sit at z 80 with level distances of 20, 60 and 100.
            lod._distancias = skinned._distancias = skinned2._distancias = new float[] { 20, 60, 100 };
            lod.transform.position = skinned.transform.position = skinned2.transform.position = new Vector3(0, 50, 80);
        });
        Engine.Step(2);
        Assert.All(lejano.GetComponentsInChildren<Renderer>(), r => Assert.False(r.enabled));
        // At first skinned shows level 0 and both lod and skinned are disabled, while skinned2 has
        // already switched to level 2.
        Assert.Equal(mallas[0], skinned.GetComponent<SkinnedMeshRenderer>().sharedMesh);
        Assert.False(lod.enabled || skinned.enabled);
        Assert.Equal(mallas[2], skinned2.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh);
        Assert.Equal(skinned2.transform.Find("Hueso"), skinned2.GetComponentInChildren<SkinnedMeshRenderer>().bones[0]);

        // Once re-enabled, lod and skinned pick level 2 on the next frame.
        lod.SetEnabled(true);
        skinned.SetEnabled(true);
        Engine.Step();
        Assert.Equal(mallas[2], lod.GetComponent<MeshFilter>().sharedMesh);
        Assert.Equal(mallas[2], skinned.GetComponent<SkinnedMeshRenderer>().sharedMesh);

        // At z 165 the player is 35 from lejano, inside its 50, so only the Roca piece reappears.
        // lod returns to level 0 and disables itself.
        m.jugador.transform.position = new Vector3(0, 50, 165);
        Engine.Step();
        Assert.Equal(new[] { true, false, false }, lejano.GetComponentsInChildren<Renderer>().Select(r => r.enabled));
        Assert.Equal(mallas[0], lod.GetComponent<MeshFilter>().sharedMesh);
        Assert.False(lod.enabled);
        // At z 100 the player is 100 from lejano, beyond 50, and the piece hides again.
        m.jugador.transform.position = new Vector3(0, 50, 100);
        Engine.Step();
        Assert.False(lejano.GetComponentInChildren<Renderer>().enabled);
    }
}
