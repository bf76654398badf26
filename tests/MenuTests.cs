using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static ControladorTienda Tienda => Juego.Get<ControladorTienda>("Tienda");

    static void Saldo(int monedas, int gemas)
    {
        PlayerPrefs.SetInt("MonedasJugador", monedas);
        PlayerPrefs.SetInt("GemasJugador", gemas);
    }

    [Fact]
    public void Panels_and_ship_tabs_open_and_close_and_escape_quits()
    {
        Juego.New("Menu");
        var menus = Juego.Get<AbriendoMenus>("Menus");
        Juego.Run("frames 1", "Menus ActivarTienda", "Menus ActivarAjustes", "Menus ActivarRaro");
        Assert.True(menus.PanelTienda.activeSelf && menus.PanelAjustes.activeSelf);
        Assert.Equal(new[] { false, true, false }, new[] { menus.COMUN.activeSelf, menus.RARO.activeSelf, menus.LEGENDARIO.activeSelf });

        Juego.Run("Menus DesactivarTienda", "Menus DesactivarAjustes", "Menus ActivarLegendario", "key Escape");
        Assert.False(menus.PanelTienda.activeSelf || menus.PanelAjustes.activeSelf || menus.RARO.activeSelf);
        // The Escape press alone doesn't quit; Engine.quit is expected only after the next frame
        // runs.
        Assert.False(Engine.quit);
        Juego.Run("frames 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Coins_and_gems_load_show_and_save_and_dev_grants_add()
    {
        Juego.New("Menu");
        Saldo(250, 3);
        // Each grant adds 1000: 250 coins become 1250 and 3 gems become 1003, and the coin total
        // is saved.
        Juego.Run("frames 1", "Tienda GenerarMonedas", "Tienda GenerarGemas", "frames 1");
        Assert.Equal("1250", Juego.Text("Monedas"));
        Assert.Equal("1003", Juego.Text("Gemas"));
        Assert.Equal(1250, PlayerPrefs.GetInt("MonedasJugador"));
    }

    [Fact]
    public void A_chest_short_of_coins_alerts_and_a_rare_one_takes_gems()
    {
        Juego.New("Menu");
        Saldo(99, 10);
        var cofre = Juego.Get<AbrirCofre>("Cofre");
        // The base chest costs 100 coins, so 99 is one short: the coin alert shows, the balance
        // stays at 99 and no chest opens.
        Juego.Run("frames 1", "Tienda CofreBase");
        Assert.True(Tienda.AlertaMonedas.activeSelf);
        Assert.Equal(99, ControladorTienda.MonedasActuales);
        Assert.False(cofre.Cofres.activeSelf);

        Juego.Run("Tienda Desactivaralerta", "Tienda CofreRaro");
        Assert.False(Tienda.AlertaMonedas.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("GemasJugador"));
        Assert.True(cofre.CofreRaro.activeSelf && cofre.TocarPantalla.activeSelf);
        Assert.False(cofre.CofreBasico.activeSelf);
    }

    [Fact]
    public void An_opened_chest_grants_its_prizes_on_the_anchors_and_closing_removes_them()
    {
        Juego.New("Menu");
        Saldo(100, 10);
        var cofre = Juego.Get<AbrirCofre>("Cofre");
        Func<Transform[]> premios = () => cofre.PadrePremio.SelectMany(p => p.transform.children).ToArray();
        Juego.Run("frames 1", "Tienda CofreBase", "Cofre TocarParaAbrir");
        Assert.False(cofre.TocarPantalla.activeSelf);
        Assert.True(cofre.CofreBasicoAnimar.GetBool("On"));
        Assert.False(cofre.CofreRaroAnimar.GetBool("On"));
        Juego.Run("frames 1");
        Transform premio = Assert.Single(premios());
        Assert.Equal(premio.parent.position.ToString(), premio.position.ToString());
        Assert.True(cofre.Premio1.GetBool("PremioOn") && cofre.HomeCofre.activeSelf);
        // After the 100-coin chest the balance is 0 coins and 10 gems, so a total above 10 means a
        // coin or gem prize was paid; otherwise one of the three ship keys must have been saved.
        Assert.True(ControladorTienda.MonedasActuales + ControladorTienda.GemasActuales > 10
            || new[] { "ChinoDes", "VikingDes", "GoldenJacksonDes" }.Any(PlayerPrefs.HasKey));

        // The two prizes counted after this are the rare chest's, since, as the next lines show,
        // closing plus a frame clears the anchors.
        Juego.Run("Cofre CerrarCofreBasico", "Tienda CofreRaro", "Cofre TocarParaAbrir", "frames 1");
        Assert.Equal(2, premios().Length);
        Juego.Run("Cofre CerrarCofreBasico", "frames 1");
        Assert.Empty(premios());
        Assert.False(cofre.HomeCofre.activeSelf || cofre.Cofres.activeSelf || cofre.Premio1.GetBool("PremioOn"));
        Assert.True(cofre.UI_Componentes.activeSelf);
    }

    /// <summary>
    /// Each row is one point inside a prize band; 95 and 96 giving different ships puts a band
    /// boundary between them.
    /// </summary>
    [Theory]
    [InlineData(30, 10, 0, "Premio10Monedas")]
    [InlineData(50, 20, 0, "Premio20Monedas")]
    [InlineData(60, 0, 5, "Premio5Gemas")]
    [InlineData(70, 50, 0, "Premio50Monedas")]
    [InlineData(75, 100, 0, "Premio100Monedas")]
    [InlineData(85, 0, 10, "Premio10Gemas")]
    [InlineData(90, 0, 0, "PremioBarcoChino")]
    [InlineData(95, 0, 0, "PremioBarcoVikingo")]
    [InlineData(96, 0, 0, "PremioGoldJackson")]
    public void Each_roll_range_grants_its_prize(int tirada, int monedas, int gemas, string premio)
    {
        Juego.New("Menu");
        Saldo(100, 0);
        var cofre = Juego.Get<AbrirCofre>("Cofre");
        // A band one wide, tirada to tirada + 1, pins the roll to tirada; with 100 coins and no
        // gems the base chest spends every coin, so the balances after equal the prize alone.
        cofre.MinValue = tirada;
        cofre.MaxValue = tirada + 1;
        Juego.Run("frames 1", "Tienda CofreBase", "Cofre TocarParaAbrir", "frames 1");
        Assert.Equal(new[] { premio + "(Clone)" }, Juego.Children(cofre.PadrePremio[0]));
        Assert.Equal(monedas, ControladorTienda.MonedasActuales);
        Assert.Equal(gemas, ControladorTienda.GemasActuales);
        // Only the ship rows, above 85, close the chest and check that the won ship's cover alone
        // is lifted.
        if (tirada > 85)
        {
            Juego.Run("Cofre CerrarCofreBasico", "frames 1");
            Assert.Equal(tirada == 90, !Tienda.ChinoOculto);
            Assert.Equal(tirada == 95, !Tienda.VikingoOculto);
            Assert.Equal(tirada == 96, !Tienda.GoldJacksonOculto);
        }
    }

    [Fact]
    public void Ship_offers_unlock_and_their_covers_stay_removed_on_a_later_start()
    {
        Juego.New("Menu");
        Saldo(1000, 100);
        Juego.Run("frames 1", "Tienda Oferta3", "Tienda Oferta1", "Tienda Oferta2", "frames 1");
        Assert.True(Tienda.AlertaGemas.activeSelf);
        Assert.False(Tienda.ChinoOculto || Tienda.SunnyOculto);
        Assert.True(Tienda.GoldJacksonOculto && Tienda.VikingoOculto);
        Assert.Equal(new[] { 0, 0 }, new[] { ControladorTienda.MonedasActuales, ControladorTienda.GemasActuales });

        // Juego.Start keeps the saved data, so this half checks that the unlocks were written to
        // PlayerPrefs and not only shown.
        Juego.Start("Menu");
        Juego.Run("frames 1");
        Assert.False(Tienda.ChinoOculto || Tienda.SunnyOculto);
        Assert.True(Tienda.GoldJacksonOculto);
    }

    [Fact]
    public void Coin_lots_cost_gems_and_gem_lots_cost_coins()
    {
        Juego.New("Menu");
        Saldo(100, 50);
        Juego.Run("frames 1", "Tienda Coin_Lote2", "Tienda Gemas_Lote1", "Tienda Coin_Lote3");
        Assert.Equal(500, PlayerPrefs.GetInt("MonedasJugador"));
        Assert.Equal(20, PlayerPrefs.GetInt("GemasJugador"));
        Assert.True(Tienda.AlertaGemas.activeSelf);
    }

    [Fact]
    public void Buy_buttons_show_the_store_price_and_grant_only_when_paid()
    {
        Juego.New("Menu");
        Juego.Run("frames 1", "Menus ActivarTienda", "frames 2");
        Assert.Equal("Comprar 0,99 €", Juego.Text("Gold100"));
        Assert.Equal("Comprar 24,99 €", Juego.Text("Gemas500"));

        Assert.Contains("100goldencoin ha fallado", Juego.Output("Gold100 ClickBuy"));
        Assert.Equal(0, ControladorTienda.MonedasActuales + ControladorTienda.GemasActuales);

        // Pays is static and outlives the test, so the finally block resets it even if a purchase
        // throws; other tests expect unpaid purchases.
        StoreStandIn.Pays = true;
        try { Juego.Run("Gold100 ClickBuy", "Gemas50 ClickBuy"); }
        finally { StoreStandIn.Pays = false; }
        Assert.Equal(100, PlayerPrefs.GetInt("MonedasJugador"));
        Assert.Equal(50, PlayerPrefs.GetInt("GemasJugador"));
    }

    [Fact]
    public void The_purchase_complete_handler_knows_only_the_100_coin_pack()
    {
        Juego.New("Menu");
        // Three calls give two lines: the 100-coin id succeeds, one of the other two prints the
        // "not defined" line and the remaining one prints nothing.
        string salida = Juego.Output("StoreManger OnPurchaseCompleted 100goldencoin",
            "StoreManger OnPurchaseCompleted 50gemas", "StoreManger OnPurchaseCompleted");
        Assert.Equal(new[] { "you have successfully purchased", "Sorry, this prodruct is not defined" },
            salida.Split('\n', StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void A_level_up_pays_rewards_raises_the_energy_cap_unlocks_the_icon_and_is_kept()
    {
        Juego.New("Menu");
        var nivel = Juego.Get<SubirNivel>("Nivel");
        Juego.Run("frames 1");
        Juego.Run(Enumerable.Repeat("Nivel GanarExp", 10).ToArray());
        Assert.Equal("LV: 2", nivel.NivelTexto.text);
        // Level 2 pays 100 coins and 10 gems and raises the energy cap to 20; the reward texts
        // carry a plus sign, the cap text none.
        Assert.Equal(new[] { 100, 10, 20 }, new[] { ControladorTienda.MonedasActuales, ControladorTienda.GemasActuales, PlayerPrefs.GetInt("MaxEnergia") });
        Assert.Equal(new[] { "+100", "+10", "20" }, new[] { nivel.MonedasTxt.text, nivel.GemasTxt.text, nivel.MaxEnergy.text });
        Assert.Equal("Icon2", nivel.UI_IconPlayer.sprite.name);
        Assert.True(nivel.RecompensaSubirNivel.activeSelf);
        Juego.Run("frames 11 0.1");
        Assert.False(nivel.RecompensaSubirNivel.activeSelf);

        // Experience saved past the requirement levels up on the next start.
        PlayerPrefs.SetInt("ExperienciaActual", 250);
        // With 250 saved at level 2, the leftover of 50 implies a requirement of 200: the next
        // start levels up once, 250 − 200 leaves 50, the requirement rises to 300, and level 3
        // pays 150 coins on top of the earlier 100.
        Juego.Start("Menu");
        Juego.Run("frames 1");
        Assert.Equal("LV: 3", Juego.Text("NivelTexto"));
        Assert.Equal(new[] { 50, 300 }, new[] { PlayerPrefs.GetInt("ExperienciaActual"), PlayerPrefs.GetInt("RequisitoUP_Actual") });
        Assert.Equal(100 + 150, ControladorTienda.MonedasActuales);
    }

    [Fact]
    public void Energy_is_spent_and_gained_and_a_point_comes_back_every_MinRecover_minutes()
    {
        Juego.New("Menu");
        // Two spends from a full 10 leave 8; after one frame of 1 second the countdown shows 1:59
        // and the total wait is 4 minutes, two points at 2 minutes each.
        Juego.Run("frames 1", "Temporizador RestarEnergia", "Temporizador RestarEnergia", "frames 1 1");
        Assert.Equal("8/10", Juego.Text("Energia"));
        Assert.Equal("1:59", Juego.Text("Contador"));
        Assert.Equal(4, PlayerPrefs.GetInt("TiempoTotalEstimadoMin"));
        // 119 more one-second frames restore nothing, but backdating FechaGastoEnergia by 2
        // minutes does on the next frame, so recovery is measured from the saved time; the wait
        // drops to 2 minutes.
        Juego.Run("frames 119 1");
        Assert.Equal("8/10", Juego.Text("Energia"));
        PlayerPrefs.SetString("FechaGastoEnergia", DateTime.Now.AddMinutes(-2).ToString());
        Juego.Run("frames 1 1");
        Assert.Equal("9/10", Juego.Text("Energia"));
        Assert.Equal(2, PlayerPrefs.GetInt("TiempoTotalEstimadoMin"));
        Juego.Start("Menu");
        Juego.Run("frames 1");
        Assert.Equal("9/10", Juego.Text("Energia"));
        Juego.Run("Temporizador GanarEnergia", "frames 1");
        Assert.Equal("10/10", Juego.Text("Energia"));
        Assert.False(Juego.Get<Temporizador>("Temporizador").Temp.activeSelf);
    }

    /// <summary>
    /// Points come back one per 2 minutes away, counted whole and capped: 65 minutes gives 65 / 2 =
    /// 32.5, so 32 toward 50, and 1445 minutes would give 722 but stops at the cap of 10.
    /// </summary>
    [Theory]
    [InlineData(24 * 60 + 5, 0, 10, 20, 10)]
    [InlineData(65, 0, 50, 100, 32)]
    public void Time_passed_while_closed_counts_whole(int minutos, int energia, int maxima, int estimado, int esperada)
    {
        Juego.New("Menu");
        PlayerPrefs.SetInt("EnergiaActual", energia);
        PlayerPrefs.SetInt("MaxEnergia", maxima);
        PlayerPrefs.SetInt("TiempoTotalEstimadoMin", estimado);
        PlayerPrefs.SetString("FechaGastoEnergia", DateTime.Now.AddMinutes(-minutos).ToString());
        Juego.Run("frames 1");
        Assert.Equal(esperada + "/" + maxima, Juego.Text("Energia"));
    }

    [Fact]
    public void The_chosen_icon_shows_and_comes_back_on_a_later_start()
    {
        Juego.New("Menu");
        var iconos = Juego.Get<SeleccionarIcono>("Iconos");
        Juego.Run("frames 1", "Iconos ActivarSeleccionIcono");
        Assert.True(iconos.SeleccionaIcono.activeSelf);
        Juego.Run("Iconos Icon04_Seleccionado");
        Assert.False(iconos.SeleccionaIcono.activeSelf);
        Assert.Equal("Icon4", Juego.Get<Image>("IconoCambiante").sprite.name);

        Juego.Start("Menu");
        Juego.Run("frames 1");
        Assert.Equal("Icon4", Juego.Get<Image>("IconoCambiante").sprite.name);
    }

    [Fact]
    public void Flag_colour_and_sail_material_follow_the_icon()
    {
        Juego.New("Menu");
        Juego.Run("frames 1", "Iconos Icon05_Seleccionado", "frames 1");
        Assert.Equal(Color.black, Juego.Get<MeshRenderer>("Bandera").material.color);
        Assert.Equal("IconoMat 2", Juego.Get<MeshRenderer>("Vela").material.name);
        Juego.Run("Iconos Icon02_Seleccionado", "frames 1");
        Assert.Equal(Color.green, Juego.Get<MeshRenderer>("Bandera").material.color);
        Assert.Equal("Icono1Mat", Juego.Get<MeshRenderer>("Vela").material.name);
    }

    [Fact]
    public void A_chosen_ship_replaces_the_one_shown_and_comes_back_on_a_later_start()
    {
        Juego.New("Menu");
        var seleccion = Juego.Get<SeleccionarBarco>("SeleccionBarco");
        var barco = GameObject.Find("Barco");
        Juego.Run("frames 1", "SeleccionBarco ActivarSeleccionBarco", "SeleccionBarco SunnyInfo", "SeleccionBarco BarcoChinoInfo");
        Assert.Contains("M_001(Clone)", Juego.Children(barco));
        Assert.True(seleccion.Sunny.activeSelf && seleccion.PanelBarcoSeleccionado.activeSelf);

        Juego.Run("SeleccionBarco Barco02_Seleccionado", "frames 1");
        Assert.Equal("Player", GameObject.Find("M_002(Clone)").tag);
        Assert.DoesNotContain("M_001(Clone)", Juego.Children(barco));
        Assert.False(seleccion.Sunny.activeSelf || seleccion.PanelBarcoSeleccionado.activeSelf);
        Juego.Run("SeleccionBarco ExitBarcoInfo");
        Assert.False(seleccion.BarcoChino.activeSelf);

        Juego.Start("Menu");
        Juego.Run("frames 1");
        Assert.Contains("M_002(Clone)", Juego.Children(GameObject.Find("Barco")));
    }

    [Fact]
    public void Clicks_pass_through_the_transparent_part_of_the_masked_button()
    {
        Juego.New("Menu");
        Assert.DoesNotContain("Error", Juego.Output("frames 1"));
        // A point at x −50 is expected to be rejected and one at +50 accepted, so a click falls
        // through the transparent part and lands on the opaque part.
        Assert.Equal(new[] { "False", "True" }, Juego.Output("Jugar IsRaycastLocationValid -50,0",
            "Jugar IsRaycastLocationValid 50,0").Split('\n', StringSplitOptions.RemoveEmptyEntries));

        Juego.New("Menu");
        // Apply(false, true) uploads the texture and marks it no longer readable, as in Unity; the
        // masked button can then read no pixels and is expected to print both errors on its first
        // frame.
        Juego.Get<Image>("Jugar").sprite.texture.Apply(false, true);
        string salida = Juego.Output("frames 1");
        Assert.Contains("'BotonJugar' is not readable", salida);
        Assert.Contains("This script need an Image with a readbale Texture2D to work.", salida);
    }
}
