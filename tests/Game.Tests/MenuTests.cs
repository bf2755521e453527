using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuStartUnlocksButtonsFromSavedProgress()
    {
        using var s = new Session("Menu", ("coin", 20));
        s.Run("show");
        var menu = s.Get<mainMenu>();
        Assert.True(menu.mini2Button.interactable);
        Assert.False(menu.mini3Button.interactable);
    }
}
