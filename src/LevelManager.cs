/*
 * Keeps the current chase or gun state and shows the thief's damage on a fill gauge. Switching to
 * gun mode asks the game camera, by message, to follow the thief's car.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public enum GameState
    {
        Chase,
        Gun
    }

    public GameState CurrentGameState;
    public Image ThiefGauge;
    // The camera that carries SmoothFollow.
    public GameObject GameCamera;
    public Transform ThiefCar;

    public void ThiefDamage(float gauge)
    {
        // The gauge runs 0 to 100 and maps to a fill of 0 to 1, so 50 fills half; nothing clamps
        // it.
        ThiefGauge.fillAmount = gauge / 100f;
    }

    public void ChangeGameMode(GameState state)
    {
        CurrentGameState = state;
        if (state == GameState.Gun)
        {
            GameCamera.SendMessage("SetTarget", ThiefCar);
        }
    }
}
