/*
 * Reacts to asteroids entering Earth's trigger: each impact is reported to the HUD with the
 * asteroid's damage level and mass, asteroids lighter than 5 are simply destroyed, and a heavier
 * one ends the round. That ending disables the magnet, hides Earth, increments a persisted
 * destruction count and submits the asteroid's mass times 10000 as a leaderboard score, so mass
 * 5.3 submits 53000.
 */
using UnityEngine;

public class Earth : MonoBehaviour {
    public ParticleSystem debrisFX;

    void Start()
    {
        GameCenterManager.init();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Asteroid")
        {

            float impactpower = other.GetComponent<Rigidbody>().mass;
            int damageLevel = other.GetComponent<Asteroid>().GetDamageLevel();
            GameHUD.Instance.NewImpact(damageLevel);
            GameHUD.Instance.CameraShake(impactpower);

            if (impactpower < 5.0f)
            {
                other.GetComponent<Asteroid>().DestroyAsteroid();
            }else
            {

				//BOOM
				AsteroidSpawner.Instance.EarthDestroyed();

                var psObj = (ParticleSystem)Instantiate(debrisFX, transform.position, Quaternion.identity);
                psObj.startSize = 150f;
                GameHUD.Instance.EarthDestroyed();
                GameObject.FindGameObjectWithTag("Magnet").GetComponent<MagnetSphere>().DisableMagnet();
                gameObject.GetComponent<Renderer>().enabled = false;
                // With the collider off, no further asteroid can trigger a second destruction.
                gameObject.GetComponent<Collider>().enabled = false;

                int planetsKills = PlayerPrefs.GetInt("NumEarthDestroyed", 0);
                PlayerPrefs.SetInt("NumEarthDestroyed", (planetsKills+1));

                long longImpact = System.Convert.ToInt64(impactpower * 10000);
                SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("LEADERBOARD_ID_PLACEHOLDER", longImpact);
            }

        }
    }

	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(0, 1, 0) * Time.deltaTime * 5f);
	}
}
