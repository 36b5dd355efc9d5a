/*
 * Drives one asteroid: Start launches it toward the object tagged Earth, Update pulls it with
 * constant-strength gravity, PushAway repels it from the Magnet, and on collision it absorbs
 * lighter asteroids. Merging and destruction both report to the AsteroidSpawner singleton, and
 * destruction also removes the asteroid from the MagnetSphere. Start must therefore have found
 * both tagged objects before any other method runs.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Asteroid : MonoBehaviour
{
    private GameObject earth;
    private GameObject magnet;
    public AudioClip[] combineSFX;

    private float power = 100;
    private float speedLimit = 25f;
    private int damageLevel = 1;
    public ParticleSystem debris;


    // Use this for initialization
    void Start()
    {
        earth = GameObject.FindGameObjectWithTag("Earth");
        magnet = GameObject.FindGameObjectWithTag("Magnet");
        Vector3 toEarth = earth.transform.position - transform.position;
        // The direction is not normalized, so an asteroid spawned farther from Earth gets a
        // proportionally stronger opening push.
        GetComponent<Rigidbody>().AddForce(toEarth * 5f);
        GetComponent<Rigidbody>().mass = Random.Range(0.9f, 1.1f);
        // Scale is multiplied by mass times three, so a mass of 1.05 enlarges the prefab scale
        // 3.15 times.
        gameObject.transform.localScale = gameObject.transform.localScale * GetComponent<Rigidbody>().mass * 3f;
	}

    public void PushAway()
    {
        Vector3 toMagnet = magnet.transform.position - transform.position;
        float mag = toMagnet.magnitude;
        Vector3 toMagnetNormalized = toMagnet/mag;

        // Normalizing the direction keeps the push at a fixed 100 whatever the distance to the
        // magnet.
        GetComponent<Rigidbody>().AddForce(-toMagnetNormalized * power);
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Asteroid")
        {
            
            // Only the heavier asteroid absorbs the other, so with equal masses neither merges.
            if (GetComponent<Rigidbody>().mass > other.rigidbody.mass)
            {
                // The gain shrinks as the mass ratio grows: mass 2 absorbing mass 1 becomes 2 + 1
                // × 0.5 = 2.5.
                GetComponent<Rigidbody>().mass +=  other.rigidbody.mass * (other.rigidbody.mass / GetComponent<Rigidbody>().mass);
                // Unlike Start, scale is set absolutely from mass, so 2.5 gives a uniform scale of
                // 7.5.
                gameObject.transform.localScale = new Vector3(GetComponent<Rigidbody>().mass * 3,GetComponent<Rigidbody>().mass * 3,GetComponent<Rigidbody>().mass * 3);

                damageLevel += other.gameObject.GetComponent<Asteroid>().GetDamageLevel();

                other.gameObject.GetComponent<Asteroid>().DestroyAsteroid();

                AsteroidSpawner.Instance.AsteroidUpgrade(gameObject, GetComponent<Rigidbody>().mass);

                AudioSource.PlayClipAtPoint(combineSFX[Random.Range(0, combineSFX.Length)], Camera.main.transform.position, 0.5f);

            }else
            {
            }
        }
    }

    public void DestroyAsteroid()
    {
        magnet.GetComponent<MagnetSphere>().RemoveAsteroid(this);
        var psObj = (ParticleSystem)Instantiate(debris, transform.position, Quaternion.identity);
        psObj.startSize = 10f * GetComponent<Rigidbody>().mass;

        AsteroidSpawner.Instance.DestroyAsteroid(gameObject);

        Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {

        
        Vector3 toEarth = earth.transform.position - transform.position;
        Vector3 toEarthNormalized = toEarth.normalized;

        // Gravity ignores distance and depends only on the two masses.
        float gravity = (earth.GetComponent<Rigidbody>().mass * GetComponent<Rigidbody>().mass) * 0.005f;
        GetComponent<Rigidbody>().AddForce(toEarthNormalized * gravity);
        // Each axis is clamped separately to ±25, so diagonal speed can reach about 43.
        GetComponent<Rigidbody>().velocity = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().velocity.x, -speedLimit, speedLimit),
                                                         Mathf.Clamp(GetComponent<Rigidbody>().velocity.y, -speedLimit, speedLimit),
                                                         Mathf.Clamp(GetComponent<Rigidbody>().velocity.z, -speedLimit, speedLimit));

	}

    public int GetDamageLevel()
    {
        return damageLevel;
    }
}
