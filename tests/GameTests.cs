/*
 * Xunit tests rebuild the example scene before each test, drive it in 0.02-second steps and check
 * spawning, the magnet's push, asteroids merging, impacts on the Earth, the ambient flicker and
 * pause. They set the pointer and button through Input directly and pin spawned asteroids with
 * Place, so results don't depend on random spawn spots.
 */
using UnityEngine;
using Xunit;

// The scene is shared state: one class, whose tests run one after another.
public class GameTests
{
    public GameTests()
    {
        // Clearing first removes the objects, routines, time scale and held button left by the
        // previous test; cached Instance fields then see their killed objects as null and search
        // again.
        Engine.Clear();
        Scene.Build();
    }

    static void Play(float seconds)
    {
        // There are fifty steps a second, so 0.5 gives 25 steps.
        for (int i = 0; i < seconds * 50; i++) Engine.Step(0.02f);
    }

    // Once the spawner has made that many asteroids and their Start has run, sets one at rest.
    static Rigidbody Place(int count, int index, float x, float mass)
    {
        while (GameObject.FindGameObjectsWithTag("Asteroid").Length < count) Engine.Step(0.02f);
        Engine.Step(0.02f);
        Rigidbody body = GameObject.FindGameObjectsWithTag("Asteroid")[index].GetComponent<Rigidbody>();
        body.transform.position = new Vector3(x, 0, 0);
        body.velocity = new Vector3();
        body.mass = mass;
        return body;
    }

    [Fact]
    public void AsteroidSpawnsAndFallsAndTheMagnetPushesItUpToTheSpeedLimit()
    {
        Engine.Step(0.02f);
        Transform asteroid = GameObject.FindGameObjectWithTag("Asteroid").transform;
        // The first spawn lands 20 units from the Earth, which sits at the origin.
        Assert.Equal(20f, asteroid.position.magnitude, 3);
        Play(1);
        Assert.InRange(asteroid.position.magnitude, 15f, 19.5f);
        Rigidbody body = Place(1, 0, 10, 1);
        // This is the screen centre, which puts the magnet on the origin.
        Input.mousePosition = new Vector3(40, 30, 0);
        Input.held = true;
        Play(0.5f);
        Assert.Equal(25f, body.velocity.x);
    }

    [Fact]
    public void HeavierAsteroidAbsorbsTheLighterWhoseDebrisClears()
    {
        Rigidbody heavy = Place(2, 0, 30, 2), light = Place(2, 1, 31, 1);
        Engine.Step(0.02f);
        Assert.Equal(2.5f, heavy.mass);
        Assert.Equal(7.5f, heavy.transform.localScale.x);
        Assert.Equal(2, heavy.GetComponent<Asteroid>().GetDamageLevel());
        Assert.True(light == null);
        // FindObjectOfType sees only active objects, so what it finds here is not on the inactive
        // Debris template.
        Assert.NotNull(Object.FindObjectOfType(typeof(ParticleSystem)));
        Play(2.1f);
        Assert.True(Object.FindObjectOfType(typeof(ParticleSystem)) == null);
    }

    [Fact]
    public void SmallImpactDamagesAndBigImpactDestroysTheEarth()
    {
        ((VFXtreatment)Object.FindObjectOfType(typeof(VFXtreatment))).enabled = false;
        Renderer earth = GameObject.FindGameObjectWithTag("Earth").GetComponent<Renderer>();
        // PlayerPrefs persist in a file across runs, so the count is compared with its value from
        // before the test.
        int destroyed = PlayerPrefs.GetInt("NumEarthDestroyed", 0);
        Rigidbody small = Place(1, 0, 6, 1);
        Engine.Step(0.02f);
        // A destroyed asteroid compares equal to null.
        Assert.True(small == null && earth.enabled);
        Assert.Equal("DAMAGE 1", GameHUD.Instance.hudText.text);

        Place(1, 0, 6, 5.25f);
        Play(2.5f);
        Assert.False(earth.enabled || GameObject.FindGameObjectWithTag("Magnet").GetComponent<MagnetSphere>().enabled);
        Assert.Single(GameObject.FindGameObjectsWithTag("Asteroid"));
        Assert.Equal(destroyed + 1, PlayerPrefs.GetInt("NumEarthDestroyed", 0));
        Assert.Equal(52500, GooglePlayManager.Instance.scores["LEADERBOARD_ID_PLACEHOLDER"]);
    }

    [Fact]
    public void FlickerLightsTheSceneTheEarthTurnsAndPauseStopsTime()
    {
        Play(1);
        Assert.InRange(RenderSettings.ambientLight.r, 0.15f, 0.35f);
        Assert.Equal(RenderSettings.ambientLight.r + 0.5f, ((VFXtreatment)Object.FindObjectOfType(typeof(VFXtreatment))).light.color.r);
        Assert.Equal(5f, GameObject.FindGameObjectWithTag("Earth").transform.eulerAngles.y, 3);
        AudioManager.Instance.Pause();
        Play(0.6f);
        Assert.Equal(0f, Time.timeScale);
        AudioManager.Instance.Unpause();
        Assert.Equal(1f, Time.timeScale);
    }
}
