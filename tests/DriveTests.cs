/*
 * Plays out a round through Detection2 by sending its trigger and collision messages by hand and
 * advancing time with Scenes.Run, since nothing simulates contacts. The tests cover crane loading
 * and release at two bays, a crash failing the round after a delay, one failure per contact, road
 * sections and tunnels.
 */
using UnityEngine;
using Xunit;

public class DriveTests : Stage
{
    /// <summary>
    /// The position is set before the message so the entry is judged from where the truck stands: z
    /// 0.5 at the first bay parks, z -3 does not.
    /// </summary>
    static void Enter(Detection2 drive, Vector3 position, Transform bay)
    {
        drive.transform.position = position;
        drive.gameObject.SendMessage("OnTriggerEnter", bay.GetComponent<Collider>());
    }

    /// <summary>
    /// Each call adds a new BoxCollider to the other object, so every hit is a fresh collider.
    /// </summary>
    static void Hit(Detection2 drive, GameObject other) =>
        drive.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = other.AddComponent<BoxCollider>() });

    [Fact]
    public void CraneLoadsTheLogAndTheFinalCraneEndsTheRound()
    {
        var drive = Round(3);
        var log = GameObject.FindWithTag("wood");
        Enter(drive, new Vector3(6, 0, 0.5f), drive.parkk);
        Scenes.Run(1);
        Assert.True(drive.rigidbody.isKinematic);
        Assert.InRange(drive.transform.position.z, 0.6f, 0.9f);
        Scenes.Run(1.6f);
        var hand = drive.hand.animation;
        Assert.True(hand.isPlaying);
        // Clearing isPlaying stands for the hand's animation ending; it must still be false 6.4 s
        // on, so nothing starts it again.
        hand.isPlaying = false;
        Scenes.Run(6.4f);
        Assert.False(hand.isPlaying);
        // Nine seconds after entry (1 + 1.6 + 6.4) the log rides on "backpart" with gravity and
        // the truck is free again.
        Assert.Equal("backpart", log.transform.parent.name);
        Assert.True(log.rigidbody.useGravity);
        Assert.False(drive.rigidbody.isKinematic);
        Assert.True(drive.parkk2.gameObject.activeSelf);
        // A dot product above 0.999 puts target's forward within about 2.6 degrees of the way to
        // the second bay.
        var toBay = (drive.parkk2.position - drive.target.position).normalized;
        Assert.True(Vector3.Dot(drive.target.TransformDirection(Vector3.forward), toBay) > 0.999f);

        Enter(drive, new Vector3(6, 0, 39.5f), drive.parkk2);
        Scenes.Run(10);
        var crane = drive.finalCrane.animation;
        Assert.True(crane.isPlaying);
        Assert.Equal(0.4f, crane["Take 001"].speed);
        Assert.False(log.activeSelf);
        Assert.True(drive.woodsb.activeSelf && Dialogs.success.activeSelf);
        Assert.Null(GameObject.Find("gamecontrol"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CrookedEntryDoesNotPark()
    {
        var drive = Round(3);
        Enter(drive, new Vector3(6, 0, -3), drive.parkk);
        Scenes.Run(9);
        Assert.False(drive.rigidbody.isKinematic);
        Assert.Null(GameObject.FindWithTag("wood").transform.parent);
    }

    [Fact]
    public void FromLevelEightASecondLogIsLoadedBeforeRelease()
    {
        // At 9.5 s the second log is shown but unparented while the truck is still held; 10 s
        // later it is loaded and the truck released.
        var drive = Round(8);
        Enter(drive, new Vector3(6, 0, 0.5f), drive.parkk);
        Scenes.Run(9.5f);
        Assert.True(drive.wood2.activeSelf && drive.rigidbody.isKinematic);
        Assert.Null(drive.wood2.transform.parent);
        Scenes.Run(10);
        Assert.Equal("backpart", drive.wood2.transform.parent.name);
        Assert.False(drive.rigidbody.isKinematic);
    }

    [Fact]
    public void CrashFailsTheRoundAfterTwoSeconds()
    {
        var drive = Round(3);
        // The shown score becomes "3", which is 7 halved in whole numbers.
        VehicleControl.myscore = 7;
        Hit(drive, Scenes.Make("road", tag: "ground"));
        Scenes.Run(2.5f);
        Assert.False(Dialogs.failed.activeSelf);

        // Both hits fall at one moment: the dialog comes between 1.9 and 2.1 s, and the single
        // showAd line shows the second hit adds no second failure.
        Hit(drive, Scenes.Make("car"));
        Hit(drive, Scenes.Make("lamp"));
        Scenes.Run(1.9f);
        Assert.False(Dialogs.failed.activeSelf);
        Scenes.Run(0.2f);
        Assert.True(Dialogs.failed.activeSelf && Detection2.gamesover && drive.audio.isPlaying);
        Assert.True(drive.rigidbody.isKinematic);
        Assert.Equal("3", drive.tmYourScore.text);
        Assert.Single(log.ToString().Split('\n'), line => line.Contains("showAd"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OnLevelSixACrashFreezesTheTruckAtOnce()
    {
        var drive = Round(6);
        Hit(drive, Scenes.Make("car"));
        Assert.True(drive.rigidbody.isKinematic && drive._unrealisticParticle.activeSelf);
    }

    [Fact]
    public void NoFailedDialogWhenTimeIsOver()
    {
        var drive = Round(3);
        TimeController.isTimeOver = true;
        Hit(drive, Scenes.Make("car"));
        Scenes.Run(2.5f);
        Assert.True(Detection2.gamesover);
        Assert.False(Dialogs.failed.activeSelf);
    }

    [Fact]
    public void OnlyLeavingTheContactAllowsAnotherFailure()
    {
        var drive = Round(3);
        var car = Scenes.Make("car");
        Hit(drive, car);
        Scenes.Run(2.5f);
        Dialogs.failed.SetActive(false);
        Time.timeScale = 1;
        var contact = new Collision { collider = car.collider };
        // The same collider entering again without leaving brings no new failure; only
        // OnCollisionExit lets it fail the round again.
        drive.gameObject.SendMessage("OnCollisionEnter", contact);
        Scenes.Run(2.5f);
        Assert.False(Dialogs.failed.activeSelf);

        drive.gameObject.SendMessage("OnCollisionExit", contact);
        drive.gameObject.SendMessage("OnCollisionEnter", contact);
        Scenes.Run(2.5f);
        Assert.True(Dialogs.failed.activeSelf);
    }

    [Fact]
    public void RoadSectionsFollowAndTunnelsBringTheCameraNear()
    {
        var drive = Round(3);
        var old = GameObject.FindWithTag("Respawn");
        // Reaching endPoint2 clones a road section at z 100; reaching "start" makes the old one
        // test false and, 2.1 s later, makes env the new one.
        Enter(drive, drive.transform.position, GameObject.Find("endPoint2").transform);
        var next = GameObject.Find("road(Clone)");
        Assert.Equal(100, next.transform.position.z);
        Enter(drive, drive.transform.position, GameObject.Find("start").transform);
        Assert.False(old);
        Scenes.Run(2.1f);
        Assert.Same(next, drive.env);

        var camera = Camera.main.GetComponent<VehicleCamera>();
        Enter(drive, drive.transform.position, Scenes.Make("starttunal").AddComponent<BoxCollider>().transform);
        Assert.Equal(4, camera.distance);
        Enter(drive, drive.transform.position, Scenes.Make("endtunal").AddComponent<BoxCollider>().transform);
        Assert.Equal(8, camera.distance);
    }
}
