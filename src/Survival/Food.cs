/*
 * Spawns a spinning food model on a timer and lets it be eaten once per spawn, running only in the
 * Game state. While food exists, FixedUpdate shows or hides the model by distance to the player
 * and spins it while it is shown. After the food is eaten, a spawnTime countdown runs before a
 * random prefab is instantiated again. Eat reports whether food was there and destroys either just
 * the model or, when spawnable is false, the whole object.
 */
using UnityEngine;

namespace Survival
{
    public class Food : MonoBehaviour
    {
        public GameObject[] modelPrefabs;
        public GameObject model;
        public float      spawnTime;
        private float     timer;
        private bool      isExist;
        private bool      seable;
        private Transform playerTForm;
        private float     angle;
        public Collider trigger;
        public bool  spawnable = false;
        public Vector3 modelPos;

        void Start()
        {
            playerTForm  = PlayerController.Instance.transform;
            seable       = true;
            // A negative timer makes the first FixedUpdate in the Game state spawn a model at
            // once.
            timer        = -1;
        }

        

        void FixedUpdate()
        {
            if (Game.Instance.state == Game.GameState.Game)
            {
                
                if (isExist)
                {                    
                    if (playerTForm != null)
                    {                        
                        // Squared distance in the x–y plane only; z is ignored.
                        float sqrDistance = (playerTForm.position.x - transform.position.x) * (playerTForm.position.x - transform.position.x) + (playerTForm.position.y - transform.position.y) * (playerTForm.position.y - transform.position.y);
                        // Shown below 1500 and hidden above 1600 (40 squared); between the two,
                        // visibility stays as it is, so the model doesn't flicker near the edge.
                        if (sqrDistance < 1500 && seable == false)
                        {
                            seable = true;
                            model.SetActive(true);
                        }
                        else if (sqrDistance > 40 * 40 && seable == true)
                        {
                            seable = false;
                            model.SetActive(false);
                        }
                        if (seable)
                        {
                            // Spins 20 degrees per second about the local y axis, wrapped into
                            // 0–360.
                            angle = Mathf.Repeat(angle + Time.fixedDeltaTime * 20, 360);
                            model.transform.localRotation = Quaternion.Euler(new Vector3(0,angle,0));
                        }
                    }
                    else if (PlayerController.Instance != null)
                    {
                        // Fetches the player transform again if it is missing.
                        playerTForm = PlayerController.Instance.transform;
                    }
                }
                else 
                {
                    if (timer > 0)
                    {
                        timer -= Time.fixedDeltaTime;
                    }
                    else
                    {
                        model = Instantiate(modelPrefabs[Random.Range(0,modelPrefabs.Length)]);
                        model.transform.parent = this.transform;
                        model.transform.localPosition = modelPos;
                        model.transform.localRotation = Quaternion.identity;
                        timer = spawnTime;
                        isExist = true;
                        seable = true;
                        trigger.enabled = true;
                    }
                }
            }
        }

        public bool Eat()
        {
            bool r = isExist;
            if (isExist) 
            {
                isExist = false;
                // Destroying the whole object also stops its FixedUpdate, so it never respawns.
                Destroy((spawnable) ? model : gameObject);
                timer = spawnTime;
                trigger.enabled = false;
            }
            return r;            
        }

        
    }

  
}
