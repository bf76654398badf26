// The two scenes, built in code as the engine builds them from the editor's files (which are not
// written here): every object the scripts use, named, tagged and wired as the scripts expect.
using System;
using System.Linq;
using Com.ValdaZo.PirateKings;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each builder is stored under the name that Engine.LoadScene looks up. LoadScene fetches the
    /// builder before it clears the old scene, so an unregistered name throws and leaves the
    /// current scene in place.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Battle"] = Battle;
    }

    /// <summary>
    /// Makes a named, tagged object at its parent's origin, or at the world origin without a
    /// parent, and deactivates it when active is false. An inactive object and everything below it
    /// are skipped by GameObject.Find and by the Awake/OnEnable pass that follows the scene build,
    /// until something activates it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        // The parent setter keeps the world position. A new object at the world origin put under
        // Barco at (0,0,5) would get localPosition (0,0,-5), and this reset moves it to (0,0,5),
        // onto its parent. Positions set later, such as Canon's and the prize anchors', are
        // applied after this reset.
        go.transform.localPosition = new Vector3();
        // A new object starts active, so SetActive(true) returns at once and only false changes
        // anything.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A Text on its own new object, so each label can be hidden, shown or found by its name.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Obj(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Menu()
    {
        // Every script here is added while LoadScene has Engine.loading set, so AddComponent runs
        // no Awake or OnEnable. Those run after this method returns, once every field below is
        // wired.
        var canvas = Obj("Canvas");
        var ui = Obj("UI_Componentes", canvas);
        var barco = Obj("Barco");
        barco.transform.position = new Vector3(0, 0, 5);

        // Shop: balances, prices, alerts and the ship-offer covers.
        var tienda = Obj("Tienda").AddComponent<ControladorTienda>();
        tienda.MonedasText = Label("Monedas", ui);
        tienda.GemasText = Label("Gemas", ui);
        // These values overwrite whatever ControladorTienda's field initializers held, and they do
        // so before any callback of the script runs.
        tienda.NuevasMonedas = 1000;
        tienda.PrecioCofre1 = 100;
        tienda.PrecioCofre2 = 10;
        tienda.PrecioCofre3 = 50;
        tienda.PrecioLote1MonedasGemas = 10;
        tienda.PrecioLote2MonedasGemas = 40;
        tienda.PrecioLote3MonedasGemas = 70;
        tienda.GemasLote1 = 100;
        tienda.GemasLote2 = 250;
        tienda.GemasLote3 = 800;
        tienda.PrecioOferta1 = 1000;
        tienda.PrecioOferta2 = 100;
        tienda.PrecioOferta3 = 300;
        // Both alerts start inactive under Canvas, so GameObject.Find can't reach them until
        // something activates them.
        tienda.AlertaMonedas = Label("AlertaMonedas", canvas, "No tienes suficientes monedas", false).gameObject;
        tienda.AlertaGemas = Label("AlertaGemas", canvas, "No tienes suficientes gemas", false).gameObject;
        // PanelTienda starts inactive, so the offer covers and the buy buttons under it are not
        // awoken at load. SetActive(true) on the panel later runs Awake and OnEnable for that
        // whole subtree.
        var panelTienda = Obj("PanelTienda", canvas, false);
        var ofertas = Obj("Ofertas", panelTienda);
        tienda.ChinoOculto = Obj("ChinoOculto", ofertas);
        tienda.SunnyOculto = Obj("SunnyOculto", ofertas);
        tienda.VikingoOculto = Obj("VikingoOculto", ofertas);
        tienda.GoldJacksonOculto = Obj("GoldJacksonOculto", ofertas);

        // Real-money buttons, one for each product.
        var iap = Obj("IAPManager").AddComponent<IAPManager>();
        iap.Tienda = tienda;
        // One button for each value of BuyButton.ItemType. Each sits on a label named after that
        // value, which is also its priceText, and all of them share the one IAPManager.
        foreach (BuyButton.ItemType item in Enum.GetValues(typeof(BuyButton.ItemType)))
        {
            var label = Label(item.ToString(), panelTienda, "Comprar");
            var button = label.gameObject.AddComponent<BuyButton>();
            button.iAPManager = iap;
            button.itemType = item;
            button.priceText = label;
        }
        Obj("StoreManger").AddComponent<StoreManger>();

        // Chests: the screens, the three prize anchors with their animators and the ten prizes.
        var cofre = Obj("Cofre").AddComponent<AbrirCofre>();
        // The shop and the chest script point at each other, and both links are set before either
        // script wakes.
        tienda.AbrirCofres = cofre;
        var cofres = Obj("Cofres", canvas);
        cofre.ScriptTienda = tienda;
        cofre.Fondo = Obj("Fondo", canvas);
        cofre.UI_Componentes = ui;
        cofre.BarcoSelecionado = barco;
        cofre.Cofres = cofres;
        // CofreCompleto animates the Cofres container itself, while the two chest objects below
        // carry their own animators.
        cofre.CofreCompleto = cofres.AddComponent<Animator>();
        cofre.HomeCofre = Label("HomeCofre", cofres, "Volver").gameObject;
        cofre.TocarPantalla = Label("TocarPantalla", cofres, "Toca para abrir").gameObject;
        cofre.CofreBasico = Obj("CofreBasico", cofres);
        cofre.CofreBasicoAnimar = cofre.CofreBasico.AddComponent<Animator>();
        cofre.AbrirCofreBasicoAnim = cofre.CofreBasico.AddComponent<Animation>();
        cofre.CofreRaro = Obj("CofreRaro", cofres);
        cofre.CofreRaroAnimar = cofre.CofreRaro.AddComponent<Animator>();
        // One anchor for each prize slot, AbrirCofre.NumeroPremios of them, named Premio1 upward.
        // The next lines index 0 to 2, so fewer than three anchors throws while the scene is
        // built.
        cofre.PadrePremio = Enumerable.Range(1, AbrirCofre.NumeroPremios).Select(i => Obj("Premio" + i, cofres)).ToArray();
        // Spread along x: i = 0, 1, 2 gives x = -2, 0, 2 at y = 1. Cofres and Canvas sit at the
        // origin, so these world positions are also the local ones.
        for (int i = 0; i < cofre.PadrePremio.Length; i++) cofre.PadrePremio[i].transform.position = new Vector3(2 * i - 2, 1, 0);
        cofre.Premio1 = cofre.PadrePremio[0].AddComponent<Animator>();
        cofre.Premio2 = cofre.PadrePremio[1].AddComponent<Animator>();
        cofre.Premio3 = cofre.PadrePremio[2].AddComponent<Animator>();
        // Ten prize objects, named Premio10Monedas and so on, are each taken out of the scene by
        // Engine.Prefab. They never update and can't be found, so only clones made from them with
        // Instantiate appear in the scene.
        cofre.Premios = new[] { "10Monedas", "20Monedas", "5Gemas", "50Monedas", "100Monedas", "10Gemas",
            "BarcoChino", "BarcoVikingo", "Barco", "GoldJackson" }.Select(n => Engine.Prefab(Obj("Premio" + n))).ToArray();
        cofre.MinValue = 1;
        cofre.MaxValue = 101;
        // A one-element array, so only index 0 exists.
        cofre.Num_Premio = new int[1];

        // Energy.
        var energia = Obj("Temporizador").AddComponent<Temporizador>();
        energia.EnergiaText = Label("Energia", ui);
        energia.Temp = Obj("Temp", ui);
        energia.contador = Label("Contador", energia.Temp);
        energia.Coste = 1;
        // MinRecover is read here, before any of Temporizador's callbacks run, so Minutos gets the
        // value that field holds from its initializer.
        energia.Minutos = energia.MinRecover;

        // Level, its reward popup and the six icon locks; the profile icon and its picker.
        var icono = Obj("IconoCambiante", ui).AddComponent<Image>();
        // Resources.Load gives null when no file matches Sprites/IconPlayer/Icon1.* in the
        // Resources folder beside the program, and the show command then prints sprite none.
        icono.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon1");
        var panelIconos = Obj("SeleccionaIcono", canvas);
        var nivel = Obj("Nivel").AddComponent<SubirNivel>();
        nivel.NivelTexto = Label("NivelTexto", ui);
        nivel.BarraExp = Obj("BarraExp", ui).AddComponent<Slider>();
        nivel.TempScript = energia;
        nivel.RecompensaSubirNivel = Obj("RecompensaSubirNivel", canvas);
        nivel.MonedasTxt = Label("MonedasTxt", nivel.RecompensaSubirNivel);
        nivel.GemasTxt = Label("GemasTxt", nivel.RecompensaSubirNivel);
        nivel.MaxEnergy = Label("MaxEnergy", nivel.RecompensaSubirNivel);
        // Six locks, Candado0 to Candado5, all active under the icon panel.
        nivel.ICONO = Enumerable.Range(0, 6).Select(i => Obj("Candado" + i, panelIconos)).ToArray();
        nivel.UI_IconPlayer = icono;
        nivel.Tienda = tienda;
        Obj("Iconos").AddComponent<SeleccionarIcono>().SeleccionaIcono = panelIconos;

        // Flag and sail on the ship shown.
        var apariencia = Obj("Apariencia").AddComponent<Apariencia>();
        // One Material is shared: Apariencia.ColorBandera and the flag's renderer hold the same
        // object, so a colour set through the script appears on Bandera in the show output.
        apariencia.ColorBandera = new Material { name = "Bandera" };
        Obj("Bandera", barco).AddComponent<MeshRenderer>().material = apariencia.ColorBandera;
        apariencia.Vela = Obj("Vela", barco);
        // The sail gets a material of its own, reachable only through the renderer on Vela.
        apariencia.Vela.AddComponent<MeshRenderer>().material = new Material { name = "Vela" };

        // Ship picker, its tier tabs and info panels, and the menus.
        var panelBarco = Obj("PanelBarcoSeleccionado", canvas, false);
        var seleccion = Obj("SeleccionBarco").AddComponent<SeleccionarBarco>();
        seleccion.PanelBarcoSeleccionado = panelBarco;
        seleccion.ObjectPadre = barco;
        seleccion.BarcoSupervivencia = Label("BarcoSupervivencia", panelBarco, "Barco de supervivencia", false).gameObject;
        seleccion.Sunny = Label("Sunny", panelBarco, "Thousand Sunny", false).gameObject;
        seleccion.BarcoChino = Label("BarcoChino", panelBarco, "Barco chino", false).gameObject;
        seleccion.BarcoVikingo = Label("BarcoVikingo", panelBarco, "Barco vikingo", false).gameObject;
        seleccion.GoldJackson = Label("GoldJackson", panelBarco, "Gold Jackson", false).gameObject;
        var menus = Obj("Menus").AddComponent<AbriendoMenus>();
        menus.PanelTienda = panelTienda;
        menus.PanelAjustes = Obj("PanelAjustes", canvas, false);
        menus.COMUN = Obj("COMUN", panelBarco);
        menus.RARO = Obj("RARO", panelBarco, false);
        menus.LEGENDARIO = Obj("LEGENDARIO", panelBarco, false);

        // A button that lets clicks through its transparent left half.
        var jugar = Obj("Jugar", ui);
        // A 4 by 2 texture. The loop sets the pixels with x of 2 and 3, and those with x of 0 and
        // 1 keep the texture's default value.
        var textura = new Texture2D(4, 2) { name = "BotonJugar" };
        for (int x = 2; x < 4; x++)
            for (int y = 0; y < 2; y++) textura.SetPixel(x, y, new Color(1, 1, 1));
        // The rect is 200 by 100 and centred on the pivot, running from (-100,-50) to (100,50).
        // The sprite covers the whole texture.
        jugar.AddComponent<RectTransform>().rect = new Rect(-100, -50, 200, 100);
        jugar.AddComponent<Image>().sprite = Sprite.Create(textura, new Rect(0, 0, 4, 2), new Vector2(0.5f, 0.5f));
        jugar.AddComponent<AlphaButtonClickMask>();
    }

    static void Battle()
    {
        // The player's ship, owned here, under the battle's root.
        var escenario = Obj("Escenario");
        escenario.AddComponent<ControlEscenario>();
        // Tagged Player and given a Collider, because Engine.Touch reaches OnTriggerEnter only
        // when both objects carry a Collider. With it, the ship can collect Caja and Corona.
        var barco = Obj("Barco", escenario, tag: "Player");
        barco.AddComponent<Collider>();
        // Owned by this one client, as is the serpent's view below.
        barco.AddComponent<PhotonView>().IsMine = true;
        var control = barco.AddComponent<ControlPlayer>();
        control.Canon = Obj("Canon", barco).transform;
        // Set after Obj's reset, so the cannon sits 1 up and 2 forward in the ship's local frame.
        control.Canon.localPosition = new Vector3(0, 1, 2);
        // A prefab, so each shot that ControlPlayer fires is an Instantiate clone of it.
        control.Bullet = Bala();
        var vida = barco.AddComponent<VidaPlayer>();
        vida.S_ControlPlayer = control;
        Barra(vida, barco, "BarraVida");

        // The serpent, its fire, health and alert.
        var padre = Obj("Padre");
        // The serpent's group sits at 20 along z. Criatura and the zones are placed at their
        // parent's origin by Obj, so they share that position.
        padre.transform.position = new Vector3(0, 0, 20);
        var criatura = Obj("Criatura", padre);
        criatura.AddComponent<Collider>();
        criatura.AddComponent<Animator>();
        criatura.AddComponent<PhotonView>().IsMine = true;
        var serpiente = criatura.AddComponent<SnakeController>();
        // A second VidaPlayer, on the serpent, with its own bar.
        serpiente.Life = criatura.AddComponent<VidaPlayer>();
        Barra(serpiente.Life, criatura, "BarraSerpiente");
        serpiente.Padre = padre;
        serpiente.AudioEfect = criatura.AddComponent<AudioSource>();
        // The fire object carries the FuegoSerpiente tag and a Collider, so it can take part in a
        // hit contact.
        serpiente.LanzarFuego = Obj("Fuego", criatura, tag: "FuegoSerpiente");
        serpiente.LanzarFuego.AddComponent<Collider>();
        serpiente.AlertaTexto = Label("Alerta", padre, "¡Serpiente aturdida!").gameObject;

        // Attack zones around it, sharing one AreaControler.
        var area = Obj("ControlArea").AddComponent<AreaControler>();
        // Four zones, Zona45, Zona90, Zona180 and Zona270, each with a Collider for hit contacts.
        // All of them point at the same SnakeController and the one shared AreaControler.
        foreach (int rotacion in new[] { 45, 90, 180, 270 })
        {
            var zona = Obj("Zona" + rotacion, padre);
            zona.AddComponent<Collider>();
            var ataque = zona.AddComponent<AreaAtack>();
            ataque.ScriptCriatura = serpiente;
            ataque.ScrictControlerArea = area;
            ataque.Criatura = criatura;
            ataque.Rotacion = rotacion;
        }

        // Water, a crate, a crown, the reset button and the event system check.
        var agua = Obj("Agua").AddComponent<WaveControler>();
        agua.height = 1;
        agua.time = 2;
        var cajas = Obj("Cajas").AddComponent<cajaScript>();
        // Caja and Corona are roots with exactly the tags that ControlPlayer's OnTriggerEnter
        // compares. A hit between Barco and either one hides it and sets the matching static flag.
        cajas.Caja = Obj("Caja", tag: "Caja");
        cajas.Caja.AddComponent<Collider>();
        var coronas = Obj("Coronas").AddComponent<TempoCoronas>();
        coronas.Corona = Obj("Corona", tag: "Corona");
        coronas.Corona.AddComponent<Collider>();
        var reset = Obj("Reset");
        reset.AddComponent<GUITexture>();
        reset.AddComponent<ForcedReset>();
        Obj("EventSystemChecker").AddComponent<EventSystemChecker>();
    }

    /// <summary>A health bar on the object, turned to keep its facing, with its fill image.</summary>
    static void Barra(VidaPlayer vida, GameObject owner, string name)
    {
        // The bar is a child at the owner's origin, and its fill image is a child of the bar named
        // Relleno plus the bar's name. This keeps the two bars in the battle distinct.
        var barra = Obj(name, owner);
        barra.AddComponent<UIDirectionControl>();
        vida.Slider = barra.AddComponent<Slider>();
        vida.FillImage = Obj("Relleno" + name, barra).AddComponent<Image>();
    }

    /// <summary>The bullet prefab: explodes on contact, with its particles and sound.</summary>
    static GameObject Bala()
    {
        // Built at the root and then removed by Engine.Prefab on return, so this Bullet is never
        // updated itself and only its clones act.
        var bala = Obj("Bala", tag: "Shell");
        bala.AddComponent<Collider>();
        var bullet = bala.AddComponent<Bullet>();
        // The particles live on a child. Instantiate remaps this field to each clone's own
        // Explosion child, because the field points inside the original.
        bullet.m_ExplosionParticles = Obj("Explosion", bala).AddComponent<ParticleSystem>();
        // Replaces the ParticleSystem's default duration of 5 with 1 second.
        bullet.m_ExplosionParticles.main.duration = 1f;
        bullet.m_ExplosionAudio = bala.AddComponent<AudioSource>();
        return Engine.Prefab(bala);
    }
}
