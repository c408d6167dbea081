/*
 * Keeps this object over the scene object named "PlayerWater" on every frame and physics step,
 * shifted along z. It can also widen its x and z scale by the player's height above it. A real
 * instance records trigger-entry times on the player's PlayerWater component, while other
 * instances destroy themselves once that component reports Ended.
 */
using UnityEngine;

public class Bowl : MonoBehaviour
{

    /// <summary>
    /// Added to the player's z when positioning.
    /// </summary>
    public float zFixer;
    public bool Scale;
    public bool isRealBow = true;
    /// <summary>
    /// When false, this object keeps its own y and only x and z track the player.
    /// </summary>
    public bool yFollow = true;

    void FixedUpdate()
    {
        Follow();
    }

    // Update is called once per frame
    void Update()
    {
        Follow();
        CheckShowShadow();
    }

    void CheckShowShadow()
    {
        if (!isRealBow)
        {            
            // Only non-real instances reach this lookup, which runs every frame.
            GameObject player = GameObject.Find("PlayerWater");
            if (null != player)
            {
                PlayerWater pwScript = player.GetComponent<PlayerWater>();

                if (null != pwScript)
                {
                    if (pwScript.Ended())
                        DestroyObject(this.gameObject);
                }
            }
        }
    }

    void Follow()
    {
        GameObject player = GameObject.Find("PlayerWater");
        if (null != player)
        {
            float scale;
            if (yFollow)            
                transform.position = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z + zFixer);
            else
                transform.position = new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z + zFixer);

            if (Scale)
            {
                // Example: player at y 12 and this at y 2 gives 1, so the x and z scale become 2.
                // With yFollow true the heights match and the scale stays 1.
                scale = (player.transform.position.y - this.transform.position.y) / 10;
                this.transform.localScale = new Vector3(1 + scale, 1, 1 + scale);
            }
        }
    }

    void OnTriggerEnter(Collider collisionInfo)
    {
        if (isRealBow)
        {
            GameObject player = GameObject.Find("PlayerWater");
            if (null != player)
            {
                PlayerWater pwScript = player.GetComponent<PlayerWater>();
                if (null != pwScript)
                {
                    // Any collider entering the trigger updates this time, not only the player.
                    pwScript.BowlTouched = Time.time;
                }
            }
        }
    }
}
