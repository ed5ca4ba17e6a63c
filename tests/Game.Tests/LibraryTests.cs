/*
 * Checks small helpers directly and, through a GameRun, that the next scene index goes back to 0
 * once the space scene is loaded.
 */
using System;
using System.Linq;
using UnityEngine;
using Game.Tests;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void MapMasksAndEnumSteps()
    {
        Assert.Equal(15f, ValueMapping.map(1f, 0f, 2f, 10f, 20f), 4);
        Assert.Equal(1280, k.Layers.onlyIncluding(k.Layers.PLAYER, k.Layers.AMMO));
        Assert.Equal(~(1 << k.Layers.ENEMY), k.Layers.everythingBut(k.Layers.ENEMY));
        Assert.Equal(-1, k.Layers.everythingBut());
        Assert.Equal(Controls.Type.Relative, Controls.Type.Absolute.Next());
        Assert.Equal(Controls.Type.Absolute, Controls.Type.Relative.Next());
        // Next on a plain int rather than an enum throws ArgumentException.
        Assert.Throws<ArgumentException>(() => 5.Next());
        var drawn = Enumerable.Range(0, 200).Select(i => Generic.GetRandomEnum<Languages>(1)).Distinct().OrderBy(l => l);
        Assert.Equal(new[] { Languages.Russian, Languages.Ukrainian }, drawn);
    }

    [Fact]
    public void NextSceneIndexWrapsAfterTheLast()
    {
        using var run = new GameRun("Scene - Splash");
        Assert.Equal(1, k.Scenes.nextSceneIndex());
        Application.LoadLevel(k.Scenes.SCENE___SPACE);
        run.Run(0.02f);
        Assert.Equal(0, k.Scenes.nextSceneIndex());
    }
}
