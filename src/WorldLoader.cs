/*
 * Hides this object when it is enabled if its world Id is beyond the highest open world reported
 * by PlayerController.
 */
using UnityEngine;
using UnityEngine.UI;
public class WorldLoader : MonoBehaviour
{
    public int Id;

    private void OnEnable()
    {
        if (PlayerController.Instance.GetMaxOpenWorld().Id >= Id)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
