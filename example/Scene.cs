// The engine's part: there are no scene files, so this builds in code the scene that the scripts expect and
// runs it at 50 frames a second, a second for each typed line (README.md).
using System;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// The Debris and Asteroid objects are inactive templates, so tag searches skip them and their
    /// scripts never start.
    /// </summary>
    public static void Build()
    {
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        // The same two clips serve as the asteroid's combine sounds and as the audio manager's
        // stinger, impact and big impact lists.
        AudioClip[] clips = { new AudioClip(), new AudioClip() };

        GameObject debris = new GameObject("Debris");
        debris.SetActive(false);
        debris.AddComponent<debrisCleanup>();

        GameObject earth = new GameObject("Earth") { tag = "Earth" };
        earth.transform.localScale = new Vector3(10, 10, 10);
        earth.AddComponent<Rigidbody>().mass = 100;
        // As a trigger, each overlap with the Earth calls OnTriggerEnter on both objects' scripts
        // instead of OnCollisionEnter; its touch radius is 0.5 × 10 = 5.
        earth.AddComponent<Collider>().isTrigger = true;
        earth.AddComponent<Renderer>();
        // This is the only ParticleSystem on Debris, and it is fetched again below for the
        // asteroid template, so both scripts share it.
        earth.AddComponent<Earth>().debrisFX = debris.AddComponent<ParticleSystem>();
        new GameObject("Magnet") { tag = "Magnet" }.AddComponent<MagnetSphere>();

        GameObject asteroid = new GameObject("Asteroid") { tag = "Asteroid" };
        asteroid.SetActive(false);
        asteroid.AddComponent<Rigidbody>();
        asteroid.AddComponent<Collider>();
        asteroid.AddComponent<Renderer>();
        Asteroid script = asteroid.AddComponent<Asteroid>();
        script.combineSFX = clips;
        script.debris = debris.GetComponent<ParticleSystem>();

        AsteroidSpawner spawner = new GameObject("Spawner").AddComponent<AsteroidSpawner>();
        spawner.asteroidPrefab = asteroid;
        spawner.upgradeMaterials = new[] { new Material(), new Material(), new Material() };

        AudioManager audio = new GameObject("Audio").AddComponent<AudioManager>();
        audio.musicIntro = audio.introStinger = audio.finalStinger = new AudioClip();
        audio.stingerClips = audio.impactClips = audio.bigImpactClips = clips;
        new GameObject("HUD").AddComponent<GameHUD>().hudText = new GameObject("HUD text").AddComponent<TextMesh>();

        VFXtreatment vfx = new GameObject("VFX").AddComponent<VFXtreatment>();
        vfx.gameObject.AddComponent<Renderer>();
        vfx.light = new GameObject("Lamp").AddComponent<Light>();
        vfx.scratch = new[] { new GameObject("Scratch").AddComponent<Renderer>().gameObject, new GameObject("Scratch").AddComponent<Renderer>().gameObject };
    }

    static void Main()
    {
        Build();
        // One step before reading input lets every script's Start run.
        Engine.Step(0.02f);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] point = line.Split(' ');
            float x = 0, y = 0;
            // Two numbers hold the button at that screen point for the coming second; any other
            // line, "p" included, releases it, and the pointer keeps its last position.
            Input.held = point.Length == 2 && float.TryParse(point[0], out x) && float.TryParse(point[1], out y);
            if (Input.held) Input.mousePosition = new Vector3(x, y, 0);
            if (line == "p")
            {
                // A Time.timeScale above zero is read as running.
                if (Time.timeScale > 0) AudioManager.Instance.Pause();
                else AudioManager.Instance.Unpause();
            }
            for (int i = 0; i < 50; i++) Engine.Step(0.02f);

            Console.WriteLine(GameHUD.Instance.hudText.text);
            // The Earth counts as destroyed once its Renderer is disabled.
            Console.WriteLine(GameObject.FindGameObjectWithTag("Earth").GetComponent<Renderer>().enabled ? "earth intact" : "earth destroyed");
            foreach (GameObject a in GameObject.FindGameObjectsWithTag("Asteroid"))
            {
                // Adding 40 and 30 prints the screen coordinates one would type: an asteroid at
                // world (12, 16) prints 52 46.
                Console.WriteLine($"asteroid at {a.transform.position.x + 40:0} {a.transform.position.y + 30:0}, mass {a.GetComponent<Rigidbody>().mass:0.00}");
            }
        }
    }
}
