/*
 * When the static eatgameplay.popshow flag is set, this spawns an "Exp 10" popup here and clears
 * the flag; the object also destroys itself delay + 5 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class RespawnMonsterC : MonoBehaviour
{
    public Transform popup;
    public string pointName = "SpawnPoint";
    public float delay = 3.0f;
    public float randomPoint = 10f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Delay());
    }

    // Update is called once per frame
    void Update()
    {
        if (eatgameplay.popshow)
        {
            if (popup)
            {
                var pp = Instantiate(popup, transform.position, transform.rotation) as Transform;
                pp.GetComponent<DamagePopupC>().damage = "Exp " + 10;
            }
            // The flag is static and shared, so only the first instance to reach Update spawns a
            // popup.
            eatgameplay.popshow = false;
        }
    }

    IEnumerator Delay()
    {
        // With the default delay of 3, this gives 8 seconds.
        Destroy(gameObject, delay + 5f);
        yield return new WaitForSeconds(delay);

    }

    public void popshow()
    {
    }
}
