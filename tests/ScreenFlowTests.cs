using System;
using UnityEngine;
using Xunit;

public class ScreenFlowTests : World
{
    [Theory]
    [InlineData(typeof(DataLoading), 21, "Start")]
    [InlineData(typeof(Logo), 81, "Title")]
    [InlineData(typeof(Title), 61, "Menu")]
    public void BootScreenLoadsTheNextAfterItsFixedSteps(Type screen, int steps, string next)
    {
        new GameObject("Boot", screen);
        Frames(steps - 1);
        Assert.Equal("", Application.loadedLevelName);
        Frames(1);
        Assert.Equal(next, Application.loadedLevelName);
    }
}
