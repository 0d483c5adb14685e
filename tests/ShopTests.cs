/*
 * Drives the shop scene through button presses and checks the panels shown and the saved keys
 * written. Only products marked paid with GoogleIAB.MarkPaidForTest are granted: remove ads, the
 * challenge pack and 10 hints. Restore grants only what the store holds, and after each restore
 * the buttons are active again.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Returns -1 when the key was never written, which tells an unset key apart from a saved 0.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key, -1);

    [Fact]
    public void ShopSaysAlreadyHaveAsksTheStoreAndGrantsOnlyPaidPurchases()
    {
        using var game = new Game();
        game.Do("press MenuManager startShop");
        Assert.Equal("Shop", Host.Scene);
        // Before anything is paid, button 1 opens cameraHave, and button 2 opens cameraError
        // without writing REMOVE_ADS.
        game.Do("press ShopManagerScript pulsado1");
        Assert.True(Game.Shown("cameraHave"));
        game.Do("press ShopManagerScript quitarCameraHave", "press ShopManagerScript pulsado2");
        Assert.False(Game.Shown("cameraHave"));
        Assert.True(Game.Shown("cameraError"));
        Assert.Equal(-1, Pref("REMOVE_ADS"));
        game.Do("press ShopManagerScript quitarCameraError");

        GoogleIAB.MarkPaidForTest("remove_ads");
        GoogleIAB.MarkPaidForTest("pack_chalenges_1");
        GoogleIAB.MarkPaidForTest("coins_10");
        // Setting Pistas to 0 means the 10 checked below comes from one coins grant.
        PlayerPrefs.SetInt("Pistas", 0);
        game.Do("press ShopManagerScript pulsado2", "press ShopManagerScript pulsado3", "press ShopManagerScript pulsado1");
        Assert.Equal((1, 1, 10), (Pref("REMOVE_ADS"), Pref("EXTRA_LEVELS_1"), Pref("Pistas")));
        Assert.False(Game.Shown("cameraError"));

        // Back on the menu, the saved REMOVE_ADS now hides the banner, and the challenge pack
        // makes chalen5 visible.
        game.Do("key escape");
        Assert.Equal("MenuInicial", Host.Scene);
        Assert.Equal("banner hidden", Game.LastBanner);
        game.Do("press MenuManager startChallenges");
        Assert.True(Game.Shown("chalen5"));
    }

    [Fact]
    public void RestoreGrantsWhatTheStoreHoldsAndFreesTheButtons()
    {
        using var game = new Game();
        game.Do("press MenuManager startShop", "press ShopManagerScript pulsadoRestore");
        // With nothing paid, restore writes no keys but still turns the buttons back on.
        Assert.True(Game.Get<ShopManagerScript>().botonesActivados);
        Assert.Equal((-1, -1, -1), (Pref("REMOVE_ADS"), Pref("EXTRA_LEVELS_1"), Pref("Pistas")));

        GoogleIAB.MarkPaidForTest("pack_chalenges_1");
        game.Do("press ShopManagerScript pulsado3");
        // Resetting EXTRA_LEVELS_1 shows that restore writes it back from the store, while unpaid
        // remove ads stays unset, and the product list still has three entries.
        PlayerPrefs.SetInt("EXTRA_LEVELS_1", 0);
        game.Do("press ShopManagerScript pulsadoRestore");
        Assert.Equal((-1, 1), (Pref("REMOVE_ADS"), Pref("EXTRA_LEVELS_1")));
        Assert.Equal(3, EstadoJuego.estadoJuego.managerIAP.aPurchaseList.Count);
        Assert.True(Game.Get<ShopManagerScript>().botonesActivados);
    }
}
