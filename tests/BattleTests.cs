/*
 * Plays the Battle scene through Juego's typed commands and checks the combat rules: damage to the
 * ship and its streaming to other players, the serpent's stun cycle and attack zones, bullets, the
 * crate and crown pickups, the bobbing water, the health bar's facing and the reset button. Each
 * test opens with Juego.New, a fresh scene with no saved data, and reads state from components
 * found by object name. Health starts at 1000, as the reset test checks, so a fire hit taking it
 * to 970 costs 30.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// An expression-bodied property, so each use searches for Criatura again instead of holding
    /// one component.
    /// </summary>
    static SnakeController Serpiente => Juego.Get<SnakeController>("Criatura");

    /// <summary>Fires from the ship and lands the shell on the target.</summary>
    static void Disparar(string objetivo) => Juego.Run("button Fire", "frames 1", "hit Bala(Clone) " + objetivo);

    [Fact]
    public void Shells_and_fire_hurt_the_owned_ship_and_its_health_streams_to_others()
    {
        Juego.New("Battle");
        var vida = Juego.Get<VidaPlayer>("Barco");
        Juego.Run("frames 1", "Criatura ActivarFuego", "hit Barco Fuego");
        Assert.Equal(970, vida.SaludActual);
        Disparar("Barco");
        Assert.Equal(960, vida.SaludActual);
        // The slider follows health one to one, and the fill colour is the red-to-green blend at
        // health over 1000, here 960 / 1000 = 0.96.
        Assert.Equal(960, vida.Slider.value);
        Assert.Equal(Color.Lerp(Color.red, Color.green, 0.96f), vida.FillImage.color);
        // Turning the object off and on is expected to reload health from S_ControlPlayer.live, so
        // the 500 written there becomes SaludActual.
        vida.S_ControlPlayer.live = 500;
        vida.gameObject.SetActive(false);
        vida.gameObject.SetActive(true);
        Assert.Equal(500, vida.SaludActual);
        vida.SaludActual = 960;

        // With IsMine false the fire hit is expected to change nothing; this copy's health comes
        // from the owner's stream instead, as the next steps show.
        vida.photonView.IsMine = false;
        Juego.Run("hit Barco Fuego");
        Assert.Equal(960, vida.SaludActual);

        var escritura = new PhotonStream(true, null);
        vida.OnPhotonSerializeView(escritura, new PhotonMessageInfo());
        var otro = Juego.Get<VidaPlayer>("Criatura");
        otro.OnPhotonSerializeView(new PhotonStream(false, escritura.ToArray()), new PhotonMessageInfo());
        Assert.Equal(960, otro.SaludActual);

        vida.photonView.IsMine = true;
        // 20 health less a 30 fire hit would be −10; the expected result holds at 0 with the ship
        // marked dead.
        vida.SaludActual = 20;
        Juego.Run("hit Barco Fuego");
        Assert.Equal(0, vida.SaludActual);
        Assert.True(vida.HeMuerto);
    }

    [Fact]
    public void The_serpent_is_stunned_every_100_health_wakes_after_10_seconds_and_dies_at_zero()
    {
        Juego.New("Battle");
        Juego.Run("frames 1");
        for (int i = 0; i < 9; i++) Disparar("Criatura");
        Juego.Run("frames 1");
        Assert.False(Serpiente.Aturdido);
        Disparar("Criatura");
        Juego.Run("frames 1");
        Assert.Equal(900, Serpiente.Life.SaludActual);
        Assert.True(Serpiente.Aturdido && Serpiente.AlertaTexto.activeSelf);
        Assert.True(Serpiente.GetComponent<Animator>().GetBool("AturdidoAnim"));

        // The stun is expected to outlast 99 frames of 0.1 and end within two more, which brackets
        // 10 seconds.
        Juego.Run("frames 99 0.1");
        Assert.True(Serpiente.Aturdido);
        Juego.Run("frames 2 0.1");
        Assert.False(Serpiente.Aturdido || Serpiente.AlertaTexto.activeSelf);
        // On waking, the stun threshold is expected to move down by 100, from 900 to 800, so
        // another ten shells stun it again.
        Assert.Equal(800, Serpiente.RequisitoLifeAturdir);
        for (int i = 0; i < 10; i++) Disparar("Criatura");
        Juego.Run("frames 5 0.1");
        Assert.True(Serpiente.Aturdido && Serpiente.AlertaTexto.activeSelf);

        Juego.Run("Criatura ActivarFuego");
        Assert.True(Serpiente.LanzarFuego.activeSelf && Serpiente.AudioEfect.isPlaying);
        // Health is set straight to 0; one frame later the Padre object is expected destroyed, so
        // the reference found before tests false.
        Serpiente.Life.SaludActual = 0;
        var padre = GameObject.Find("Padre");
        Juego.Run("frames 1");
        Assert.False(padre);
    }

    [Fact]
    public void Attack_zones_turn_the_serpent_and_attack_but_not_while_it_is_stunned()
    {
        Juego.New("Battle");
        Juego.Run("frames 1", "hit Barco Zona45", "hit Barco Zona90");
        Assert.Equal(90, GameObject.Find("Criatura").transform.rotation.eulerAngles.y);
        Assert.True(Serpiente.GetComponent<Animator>().GetBool("AtackFire"));

        // DesactivarFuego is expected to clear AtackFire, so the false check below means the
        // stunned serpent ignored Zona180, not that a flag was left over.
        Juego.Run("Criatura DesactivarFuego");
        Serpiente.Aturdido = true;
        Juego.Run("hit Barco Zona180");
        Assert.Equal(90, GameObject.Find("Criatura").transform.rotation.eulerAngles.y);
        Assert.False(Serpiente.GetComponent<Animator>().GetBool("AtackFire"));
    }

    [Fact]
    public void A_fired_bullet_explodes_on_contact_or_expires()
    {
        Juego.New("Battle");
        Juego.Run("frames 1", "button Fire", "frames 1");
        var bala = GameObject.Find("Bala(Clone)");
        Assert.Equal(GameObject.Find("Canon").transform.position, bala.transform.position);
        var explosion = bala.GetComponent<Bullet>().m_ExplosionParticles;
        Juego.Run("hit Bala(Clone) Criatura", "frames 1");
        Assert.False(bala);
        Assert.True(explosion && explosion.isPlaying);
        Juego.Run("frames 1 1");
        Assert.False(explosion);

        Juego.Run("button Fire", "frames 1");
        bala = GameObject.Find("Bala(Clone)");
        // Unhit, the shell is expected to outlive 10 frames of 0.5 and be gone after 2 more, so it
        // expires past 5 and by 6 seconds of these frames.
        Juego.Run("frames 10 0.5");
        Assert.True(bala);
        Juego.Run("frames 2 0.5");
        Assert.False(bala);
    }

    [Fact]
    public void A_collected_crate_and_crown_come_back_after_Tiempo_seconds()
    {
        Juego.New("Battle");
        var caja = GameObject.Find("Caja");
        var corona = GameObject.Find("Corona");
        Juego.Run("frames 1", "hit Barco Caja", "hit Barco Corona");
        Assert.False(caja.activeSelf || corona.activeSelf);
        // encender is read through the type names, so each is a static flag shared by every
        // instance of its script.
        Assert.True(cajaScript.encender && TempoCoronas.encender);
        Juego.Run("frames 99 0.1");
        Assert.False(caja.activeSelf || corona.activeSelf);
        Juego.Run("frames 2 0.1");
        Assert.True(caja.activeSelf && corona.activeSelf);
        Assert.False(cajaScript.encender || TempoCoronas.encender);
    }

    [Fact]
    public void The_water_bobs_up_and_back()
    {
        Juego.New("Battle");
        var agua = GameObject.Find("Agua").transform;
        Juego.Run("frames 1 0", "frames 10 0.1");
        Assert.Equal(0.5f, agua.position.y, 3);
        Juego.Run("frames 10 0.1");
        Assert.Equal(1f, agua.position.y, 3);
        Juego.Run("frames 20 0.1");
        Assert.Equal(0f, agua.position.y, 3);
    }

    [Fact]
    public void A_health_bar_keeps_its_facing_while_its_parent_turns()
    {
        Juego.New("Battle");
        var barra = GameObject.Find("BarraSerpiente").transform;
        Juego.Run("frames 1", "hit Barco Zona90");
        // The bar turns with its parent in the frame of the hit and is expected back at zero after
        // the next frame, so its facing is restored frame by frame.
        Assert.Equal(90, barra.rotation.eulerAngles.y);
        Juego.Run("frames 1");
        Assert.Equal(new Vector3(0, 0, 0), barra.rotation.eulerAngles);
    }

    [Fact]
    public void The_reset_button_reloads_the_scene()
    {
        Juego.New("Battle");
        var barco = GameObject.Find("Barco");
        Juego.Run("frames 1", "button ResetObject", "frames 1");
        Assert.False(barco);
        Assert.True(GameObject.Find("Barco"));
        Assert.Equal(1000, Juego.Get<VidaPlayer>("Barco").SaludActual);
    }

    [Fact]
    public void The_battle_has_exactly_one_event_system_also_after_a_reset()
    {
        Juego.New("Battle");
        Assert.Single(Engine.objects, g => g.GetComponent<EventSystem>());
        Assert.True(GameObject.Find("EventSystem").GetComponent<StandaloneInputModule>().forceModuleActive);
        Juego.Run("button ResetObject", "frames 1");
        // A reload must not leave a second EventSystem behind; Assert.Single fails on any count
        // other than one.
        Assert.Single(Engine.objects, g => g.GetComponent<EventSystem>());
    }
}
