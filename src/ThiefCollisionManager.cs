/*
 * Gives a thief car an energy pool that hits from the player drain. After each hit it reports the
 * remaining gauge to LevelManager. Once energy falls below 1, it releases the driver, stops the
 * AI, switches the level to gun mode and blasts the car away.
 */
using UnityEngine;
using DG.Tweening;

public class ThiefCollisionManager : MonoBehaviour
{
    public float Energy;
    public float EnergyImpactMultiplier;
    float StartEnergy;
    Rigidbody Rb;
    LevelManager lvl;
    RCCAICarController AI;
    bool IsDead;
    public GameObject Driver;
    float GaugeValue;

    void Start()
    {
        lvl = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        AI = GetComponent<RCCAICarController>();
        // The int overload of Random.Range adds between 20 and 99.
        Energy += Random.Range(20, 100);
        StartEnergy = Energy;
        Rb = GetComponent<Rigidbody>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Damage scales with impact speed; 10 m/s at a multiplier of 2 removes 20.
            Energy -= collision.relativeVelocity.magnitude * EnergyImpactMultiplier;
            GaugeValue = MyTools.PercentToDisplay(StartEnergy, Energy);
            lvl.ThiefDamage(GaugeValue);

            // IsDead limits the death sequence to the first hit that takes energy below 1.
            if (Energy < 1 && !IsDead)
            {
                ContactPoint contact = collision.contacts[0];
                Vector3 pos = contact.point;


                Driver.gameObject.SetActive(true);
                Driver.transform.SetParent(null);
                IsDead = true;
               AI.enabled = false;
                lvl.ChangeGameMode(LevelManager.GameState.Gun);
                float Force = Random.Range(200000, 500000);
                Rb.AddExplosionForce(Force, pos, 250,15);
                
            }


        }
    }
}
