/*
 * Keeps a running damage total and the message built from it; NewImpact adds to it with an impact
 * sound, EarthDestroyed shows the final message, and CorruptText shows a scrambled copy while
 * leaving the stored message intact, so scrambling never builds up.
 */
using UnityEngine;

public class GameHUD : MonoBehaviour
{
    private static GameHUD instance;
    public TextMesh hudText;
    private string message = "DAMAGE 0";
    private int totalDamage;

    public static GameHUD Instance
    {
        get { return instance == null ? instance = FindObjectOfType(typeof(GameHUD)) as GameHUD : instance; }
    }

    public void NewImpact(int damageLevel)
    {
        totalDamage += damageLevel;
        hudText.text = message = "DAMAGE " + totalDamage;
        // The damage is scaled and kept between 0.2 and 1: 1 gives 0.2, 3 gives 0.6 and 10 gives
        // 1.
        AudioManager.Instance.PlayImpactSFX(Mathf.Clamp(damageLevel / 5f, 0.2f, 1f));
    }

    public void CameraShake(float impactPower)
    {
        iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(impactPower, impactPower, 0), "time", 0.5f));
    }

    public void EarthDestroyed()
    {
        hudText.text = message = "EARTH DESTROYED - DAMAGE " + totalDamage;
        AudioManager.Instance.PlayBigImpactSFX(1f);
        AudioManager.Instance.PlayFinalStinger();
    }

    public void CorruptText(float clarity)
    {
        char[] shown = message.ToCharArray();
        for (int i = 0; i < shown.Length; i++)
        {
            if (Random.value > clarity)
            {
                // A clarity of 1 never replaces a character.
                shown[i] = (char)Random.Range(33, 127);
            }
        }
        hudText.text = new string(shown);
    }
}
