/*
 * Produces a flickering look: every 0.2 seconds the object's material colour is tweened to a
 * random grey, and Update spreads that colour to the ambient light, the linked light, the music
 * warp and the HUD text corruption. A coroutine separately shuffles the scratch objects every 0.4
 * to 0.8 seconds.
 */
using UnityEngine;
using System.Collections;

public class VFXtreatment : MonoBehaviour {
    public GameObject[] scratch;
    public Light light;

    void Start()
    {
        InvokeRepeating("LightFlicker", 0, 0.2f);
        StartCoroutine("ScratchLoop");
    }

    IEnumerator ScratchLoop()
    {
        
        while(true)
        {
        ScratchJitter();
        yield return new WaitForSeconds(Random.Range(0.4f,0.8f));
        }
        
    }

    void LightFlicker()
    {
        float lighting = Random.Range(0.15f, 0.35f);
        iTween.ColorTo(gameObject, new Color(lighting, lighting, lighting), 0.2f);
    }
	// Update is called once per frame
	void Update () {
        RenderSettings.ambientLight = gameObject.GetComponent<Renderer>().material.color;
        light.color = RenderSettings.ambientLight + Color.grey;
        // Red 0.35 gives (0.35 + 0.65 - 1) / 10 = 0, normal pitch; red 0.15 gives -0.02.
        AudioManager.Instance.WarpAudio((gameObject.GetComponent<Renderer>().material.color.r + 0.65f - 1) / 10);

        GameHUD.Instance.CorruptText(gameObject.GetComponent<Renderer>().material.color.r + 0.5f);
	}

    void ScratchJitter()
    {
        foreach(GameObject scratchy in scratch)
        {
            // The integer overload excludes 4, so each scratch shows with a one-in-four chance.
            int showScratch = Random.Range(0, 4);
            if(showScratch == 1)
            {
                scratchy.GetComponent<Renderer>().enabled = true;
            }
            else { scratchy.GetComponent<Renderer>().enabled = false; }

            float leftOrRight = Random.Range(0, Screen.width);
            Vector3 outHere = Camera.main.ScreenToWorldPoint(new Vector3(leftOrRight, -30f, 0));
            Vector3 endVect = new Vector3(outHere.x, scratchy.transform.position.y, scratchy.transform.position.z);
            iTween.MoveTo(scratchy, endVect, 0.1f);
            iTween.ShakePosition(scratchy, iTween.Hash("amount", new Vector3(Random.Range(5, 10), 0, 0), "time", 0.3f, "delay", 0.1f));
         }
         
         
    }
}
