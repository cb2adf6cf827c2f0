using System;
using BelvoNix;
using UnityEngine;
using Xunit;

public class RotationToolsTests
{
    static void Near(Quaternion expected, Quaternion actual)
    {
        Assert.Equal(expected.x, actual.x, 4);
        Assert.Equal(expected.y, actual.y, 4);
        Assert.Equal(expected.z, actual.z, 4);
        Assert.Equal(expected.w, actual.w, 4);
    }

    [Fact]
    public void RotateEasesTheDoorToItsEndAngle()
    {
        Engine.Reset();
        var door = new GameObject("door");
        new GameObject("tools").AddComponent<RotationTools>().StartCoroutine(RotationTools.Rotate(door, 0, 90, 2, false, 0, false));
        Engine.Frame(0.1f);
        // A fifth of the 0.5 s has passed; easing in, the door is well short of a fifth of the way.
        Assert.InRange(-door.transform.rotation.y, 0.01f, 0.2f * MathF.Sin(MathF.PI / 4) - 0.02f);
        for (int i = 0; i < 6; i++)
            Engine.Frame(0.1f);
        Near(Quaternion.Euler(0, -90, 0), door.transform.rotation);
    }

    [Fact]
    public void LerpTakesTheShortWayWhenTheDotProductIsNegative()
    {
        Quaternion from = Quaternion.Euler(0, -170, 0), to = Quaternion.Euler(0, 170, 0);
        Near(new Quaternion(0, MathF.Sin(85 * MathF.PI / 180), 0, 0), RotationTools.Lerp(from, to, 0.5f, true));
        Near(new Quaternion(0, 0, 0, MathF.Cos(85 * MathF.PI / 180)), RotationTools.Lerp(from, to, 0.5f, false));
    }

    [Fact]
    public void SlerpBlendsAlongTheShortArc()
    {
        // The same quarter turn, written with the opposite sign: the short way turns the start around instead.
        var quarter = RotationTools.ScalarMultiply(Quaternion.Euler(0, 90, 0), -1);
        var eighth = RotationTools.ScalarMultiply(Quaternion.Euler(0, 45, 0), -1);
        Near(eighth, RotationTools.Slerp(Quaternion.identity, quarter, 0.5f, true));
    }
}
