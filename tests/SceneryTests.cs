/*
 * Builds small scenes with Scenes.Make for the other scene scripts: Detection's parking snap,
 * VehicleController's vehicle choice and brakes, Mybutton's pointer checks through
 * Camera.ScreenPointToRay and Physics.Raycast, the traffic cars, enemy, riser and arrow pod, and
 * WaterfallButton.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : Stage
{
    [Fact]
    public void ParkingSnapsTheBodyOnTheFirstHitOnly()
    {
        Scenes.Make("Parking").AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        var reference = Scenes.Make("reference", 1, 5, 1).transform;
        reference.rotation = Quaternion.LookRotation(Vector3.right);
        var truck = Scenes.Make("truck", 0.5f, 3, 0);
        var body = truck.AddComponent<Rigidbody>();
        var detection = truck.AddComponent<Detection>();
        detection.parkingRef = reference.gameObject;
        detection.parking = Scenes.Make("parked", active: false);
        Host.Frame();
        Assert.True(body.isKinematic && detection.parking.activeSelf);
        // The snap takes the reference's x and z, 1 and 1, keeps the truck's own height 3, and
        // copies the reference's rotation.
        Assert.Equal(new Vector3(1, 3, 1), truck.transform.position);
        Assert.Equal(reference.rotation, truck.transform.rotation);

        truck.transform.position = new Vector3(0.5f, 3, 0);
        // Moved back and run again, the truck stays at x 0.5: only the first hit snaps.
        Host.Frame();
        Assert.Equal(0.5f, truck.transform.position.x);
    }

    [Fact]
    public void OnlyTheChosenVehicleStaysAndTheDumperTakesTheControls()
    {
        PlayerPrefs.SetInt("choice", 1);
        var vehicles = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            vehicles[i] = Scenes.Make("vehicle" + i);
            // Only vehicle 1 starts kinematic; the dumper must come out of ChangeCar free.
            vehicles[i].AddComponent<Rigidbody>().isKinematic = i == 1;
            vehicles[i].AddComponent<CarController>().steer = 5;
            vehicles[i].AddComponent<Rotation>();
        }
        var controller = Scenes.Make("controller");
        var listener = controller.AddComponent<AudioListener>();
        listener.enabled = false;
        var choice = controller.AddComponent<VehicleController>();
        choice.exc = vehicles;
        choice.excavator1 = vehicles[1];
        choice.dumper = vehicles[2];
        Host.Frame();
        Assert.True(vehicles[1].activeSelf && listener.enabled);
        Assert.False(vehicles[0].activeSelf || vehicles[2].activeSelf);

        vehicles[2].SetActive(true);
        // ChangeCar turns vehicle 0's scripts off and the dumper's on, and resets the dumper's
        // steer from 5 to 0.
        choice.ChangeCar();
        Assert.False(vehicles[0].GetComponent<CarController>().enabled || vehicles[0].GetComponent<Rotation>().enabled);
        var dumper = vehicles[2].GetComponent<CarController>();
        Assert.True(dumper.enabled && vehicles[2].GetComponent<Rotation>().enabled);
        Assert.Equal(0, dumper.steer);
        Assert.False(vehicles[2].rigidbody.isKinematic);

        vehicles[1].rigidbody.isKinematic = false;
        // Brakes set and clear isKinematic on both the excavator and the dumper.
        choice.ApplyBreaks(true);
        Assert.True(vehicles[1].rigidbody.isKinematic && vehicles[2].rigidbody.isKinematic);
        choice.ApplyBreaks(false);
        Assert.False(vehicles[1].rigidbody.isKinematic || vehicles[2].rigidbody.isKinematic);
    }

    [Fact]
    public void HitCheckerFindsTheNearestButtonUnderThePointer()
    {
        Scenes.MainCamera();
        var button = Scenes.Make("button", 200, 240);
        button.AddComponent<BoxCollider>();
        Scenes.Make("buttons").AddComponent<Mybutton>();
        Host.Frame();
        Input.mousePosition = new Vector3(200, 240, 0);
        Assert.True(Mybutton.HitChecker(button));
        // From a camera at x 500 the same pointer gives a ray that misses the button.
        var side = Scenes.Make("side camera", 500, 240, -10).AddComponent<Camera>();
        side.orthographicSize = 240;
        Assert.False(Mybutton.HitChecker(button, side));
        // Raycast keeps only the nearest box, so this cover, nearer along the ray, is hit instead
        // of the button.
        Scenes.Make("cover", 200, 240, -5).AddComponent<BoxCollider>();
        Assert.False(Mybutton.HitChecker(button));
    }

    [Fact]
    public void TrafficEnemiesRisersAndArrowsMove()
    {
        Scenes.Make("truck", 0, 0, 0, "Player");
        var car = Scenes.Make("car").AddComponent<drivetrafic>();
        var car1 = Scenes.Make("car1").AddComponent<drivetrafic1>();
        var car2 = Scenes.Make("car2", 10, 0, 100).AddComponent<drivetrafic2>();
        // After 1 s at speed 2, drivetrafic moves along x and drivetrafic1 along z; drivetrafic2
        // at speed -1 goes from (10,0,100) to (7,0,99).
        car.speed = car1.speed = 2;
        car2.speed = -1;
        var enemy = Scenes.Make("enemy").AddComponent<enem>();
        // The enemy walks to its target at z 3 at one unit a second and ends exactly on it after 4
        // s.
        enemy.Target = Scenes.Make("target", 0, 0, 3).transform;
        var riser = Scenes.Make("riser").AddComponent<DelItSelf>();
        var pod = Scenes.Make("pod").AddComponent<TargetPod>();
        // The pod turns so its forward, (0,0,-1), faces the goal at z -5.
        pod.arrowTarget = Scenes.Make("goal", 0, 0, -5);
        Scenes.Run(1);
        Assert.Equal(new Vector3(2, 0, 0), car.transform.position, new Near());
        Assert.Equal(new Vector3(0, 0, 2), car1.transform.position, new Near());
        Assert.Equal(new Vector3(7, 0, 99), car2.transform.position, new Near());
        Assert.Equal(new Vector3(0, 0, 1), enemy.transform.position, new Near());
        Assert.Equal(new Vector3(0, 5, 0), riser.transform.position, new Near());
        Assert.Equal(new Vector3(0, 0, -1), pod.transform.TransformDirection(Vector3.forward), new Near());
        Scenes.Run(3);
        Assert.Equal(new Vector3(0, 0, 3), enemy.transform.position);
    }

    [Fact]
    public void OncomingCarSwervesOnceTheTruckIsTwentyTo31Away()
    {
        var truck = Scenes.Make("truck", 0, 0, 0, "Player");
        // At z 35 the car is 35 from the truck and keeps x 4; moved to z 25 it swerves 0.9 in 0.2
        // s.
        var car = Scenes.Make("car", 4, 0, 35).AddComponent<drivetrafic2>();
        Scenes.Run(0.2f);
        Assert.Equal(4, car.transform.position.x);
        car.transform.position = new Vector3(4, 0, 25);
        Scenes.Run(0.2f);
        Assert.Equal(4.9f, car.transform.position.x, 0.001f);
        // With the truck 125 away the swerve goes on, another 1.0 in x, so once begun it does not
        // wait on distance.
        truck.transform.position = new Vector3(0, 0, -100);
        Scenes.Run(0.2f);
        Assert.Equal(5.9f, car.transform.position.x, 0.001f);
    }

    [Fact]
    public void ClickingTheWaterShowsTheWaterfall()
    {
        Scenes.MainCamera();
        var water = Scenes.Make("water", 300, 200);
        water.AddComponent<BoxCollider>();
        var script = water.AddComponent<WaterfallButton>();
        script.waterfall = Scenes.Make("waterfall", active: false);
        Scenes.Click(water);
        Assert.True(script.waterfall.activeSelf);
    }

    class Near : System.Collections.Generic.IEqualityComparer<Vector3>
    {
        /// <summary>
        /// Vectors within 0.01 count as equal; the constant hash leaves Equals to decide.
        /// </summary>
        public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.01f;
        public int GetHashCode(Vector3 v) => 0;
    }
}
