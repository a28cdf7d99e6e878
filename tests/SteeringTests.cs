/*
 * Tests CarController's on-screen wheel, whose drawn angle GUI.drawn records: keys, mouse drag and
 * touches turn it, steer follows as the angle over 9, it springs back when let go and is not drawn
 * while paused.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SteeringTests : Stage
{
    // The wheel's centre on the screen, y counted up from the bottom.
    const float X = 120, Y = 160;

    static CarController Wheel()
    {
        var vehicle = Scenes.Make("excavator");
        var car = vehicle.AddComponent<CarController>();
        vehicle.AddComponent<Rotation>();
        Host.Frame();
        return car;
    }

    /// <summary>
    /// Single fails unless GUI.drawn holds exactly one wheel.
    /// </summary>
    static float Drawn => GUI.drawn.Single().angle;

    static void Finger(TouchPhase phase, float x, float y, params Touch[] others)
    {
        // The wheel's touch comes first in the list, other touches after it.
        Input.touches = others.Prepend(new Touch { phase = phase, position = new Vector2(x, y) }).ToList();
        Host.Frame();
    }

    [Fact]
    public void KeysAndMouseDragTurnTheWheelWhichSpringsBackWhenLetGo()
    {
        var car = Wheel();
        Input.axes["Horizontal"] = 1;
        Scenes.Run(0.2f);
        // Keys turn the wheel 80 degrees in 0.2 s, and steer is 80/9.
        Assert.Equal(80, Drawn);
        Assert.Equal(80 / 9f, car.steer, 0.001f);
        Input.axes["Horizontal"] = 0;

        Input.mouseHeld = true;
        foreach (var degrees in new[] { 0, 30, 60, 90 })
        {
            Input.mousePosition = new Vector3(X + 100 * MathF.Cos(degrees * MathF.PI / 180), Y + 100 * MathF.Sin(degrees * MathF.PI / 180), 0);
            Host.Frame();
        }
        Assert.InRange(Drawn, 19, 21);
        Assert.Equal(Drawn / 9, car.steer, 0.001f);

        Input.mouseHeld = false;
        Scenes.Run(0.2f);
        Assert.Equal(0, Drawn);
        Assert.Equal(0, car.steer);

        TimeController.isGamePaused = true;
        Host.Frame();
        Assert.Empty(GUI.drawn);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void WheelStaysWithin270AndSpringsBackWithoutCrossingZero(int side)
    {
        var car = Wheel();
        // One second of keys stops at the 270-degree limit on either side.
        Input.axes["Horizontal"] = side;
        Scenes.Run(1);
        Assert.Equal(270 * side, Drawn);
        Input.axes["Horizontal"] = 0;
        Input.mouseHeld = true;
        Host.Frame();
        Input.mouseHeld = false;
        // Each frame after release the angle must drop by at least one degree without passing
        // zero.
        for (float last = 270; last > 0; last = Drawn * side)
        {
            Host.Frame();
            Assert.InRange(Drawn * side, 0, last - 1);
        }
        Assert.Equal(0, car.steer);
    }

    [Fact]
    public void OnDevicesOnlyTheWheelsTouchLetsGo()
    {
        Application.platform = RuntimePlatform.Android;
        var car = Wheel();
        var other = new Touch { phase = TouchPhase.Stationary, position = new Vector2(700, 100) };
        Finger(TouchPhase.Began, X, Y + 100, other);
        Finger(TouchPhase.Moved, X + 30, Y + 30, other);
        Finger(TouchPhase.Moved, X + 30, Y, other);
        Assert.Equal(45, Drawn);
        other.phase = TouchPhase.Ended;
        // Another touch ending does not let go: the wheel holds 45 and steer is 5, that is 45/9.
        Finger(TouchPhase.Stationary, X + 30, Y, other);
        Scenes.Run(0.2f);
        Assert.Equal(45, Drawn);
        Assert.Equal(5, car.steer);

        // Only the wheel's own touch ending springs it back.
        Finger(TouchPhase.Ended, X + 30, Y);
        Scenes.Run(0.2f);
        Assert.Equal(0, Drawn);
    }
}
