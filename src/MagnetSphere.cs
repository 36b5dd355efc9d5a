/*
 * Follows the pointer in x and y each frame, keeping its own z, and while the button is held calls
 * PushAway on every registered asteroid; DisableMagnet stops both by turning off Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagnetSphere : MonoBehaviour
{
    private List<Asteroid> asteroids = new List<Asteroid>();

    public void AddAsteroid(Asteroid asteroid)
    {
        asteroids.Add(asteroid);
    }

    public void RemoveAsteroid(Asteroid asteroid)
    {
        asteroids.Remove(asteroid);
    }

    public void DisableMagnet()
    {
        enabled = false;
    }

    void Update()
    {
        Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(pointer.x, pointer.y, transform.position.z);

        if (Input.GetMouseButton(0))
        {
            foreach (Asteroid asteroid in asteroids)
            {
                asteroid.PushAway();
            }
        }
    }
}
