/*
 * Tests a two-key dictionary, whose indexer adds an inner table for a missing outer key while
 * ContainsKey adds nothing, and a generic singleton, through an empty Gestor subclass, that
 * creates, keeps or destroys instances.
 */
using UnityEngine;
using Xunit;

public class Gestor : Singleton<Gestor> { }

public class UtilidadesTests
{
    [Fact]
    public void MultiKeyDictionary_reading_a_missing_key_adds_an_empty_table_and_ContainsKey_adds_nothing()
    {
        var tabla = new MultiKeyDictionary<string, int, string>();
        Assert.False(tabla.ContainsKey("a", 1));
        Assert.Empty(tabla);

        tabla["a"][1] = "x";
        Assert.True(tabla.ContainsKey("a", 1));
        Assert.False(tabla.ContainsKey("a", 2));
        Assert.Empty(tabla["b"]);
        // Count is 2 because reading tabla["b"] added an empty table for that outer key.
        Assert.Equal(2, tabla.Count);
    }

    [Fact]
    public void Singleton_makes_or_keeps_one_and_destroys_a_second_that_wakes()
    {
        Juego.New("");
        Gestor creado = Gestor.Instance;
        Assert.Equal("Gestor", creado.gameObject.name);
        Assert.Same(creado, Gestor.Instance);

        var segundo = new GameObject("Otro").AddComponent<Gestor>();
        Engine.Frame(0.1f);
        // A destroyed Unity object converts to false, so this shows the second Gestor was removed
        // once it woke.
        Assert.False(segundo.gameObject);
        Assert.Same(creado, Gestor.Instance);

        // Another script's Awake reads Instance before the scene's own Gestor has woken.
        Gestor enEscena = null, leido = null;
        Engine.scenes["Gestor"] = () => { enEscena = new GameObject("EnEscena").AddComponent<Gestor>(); leido = Gestor.Instance; };
        Engine.LoadScene("Gestor");
        Engine.Frame(0.1f);
        // Reading Instance before Awake returns the scene's existing object rather than creating
        // another.
        Assert.Same(enEscena, leido);
        Assert.True(enEscena.gameObject);
        Assert.Same(enEscena, Gestor.Instance);
    }
}
