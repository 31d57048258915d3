/*
 * Trigger volume that reacts to an object tagged mainTruck. It can activate or deactivate a list
 * of objects, clone template children on a repeating schedule, and destroy objects tagged Finish.
 * ActiveTrigger picks which physics callback acts. Enter staggers the list changes in a coroutine
 * and starts spawning. Stay runs the same staggered change, guarded by StayRunning. Exit changes
 * every object at once and stops the spawn loop after its current round. GetObjectList fills both
 * lists from the children of GetList, or of this object when GetList is unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// The trigger callbacks need a collider on this object, and the attribute adds a BoxCollider when
/// none is present.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class LoadUnLoad : MonoBehaviour
{
    public enum TriggerType
    {
        Enter,
        Stay,
        Exit,
    };
    /// <summary>
    /// Only the callback that matches this value does anything; the other two return at once.
    /// </summary>
    public TriggerType ActiveTrigger;
    public GameObject GetList;
    public GameObject[] LoadList;
    public GameObject[] UnLoadList;

    /// <summary>
    /// Load and UnLoad may both be set. In the coroutines the list is then activated first and,
    /// because its first item is now active, deactivated again right after.
    /// </summary>
    public bool Load;
    public bool UnLoad;
    /// <summary>
    /// Delay in seconds before each single item change or clone. With 0.2 and five items, one full
    /// pass takes 1 second.
    /// </summary>
    public float SpawnTime = 0.2f;
    public bool SpawnActive;
    public bool DestroyActive;
    /// <summary>
    /// Pause in seconds after a spawn round, before the next round begins.
    /// </summary>
    public float ReSpawnTime = 15;
    
    public bool SpawnContinue;
    // Set while a LoadStay sequence runs. Deactivating the object ends the sequence, so OnEnable clears it.
    bool StayRunning;
    void OnEnable() { StayRunning = false; }

    /// <summary>
    /// Sets GetList to this object when it is unset, so later spawning clones this object's own
    /// children. Both arrays end up holding the same children in hierarchy order. The coroutines
    /// read LoadList[0], so they need at least one item.
    /// </summary>
    public void GetObjectList()
    {
        List<GameObject> ModelList = new List<GameObject>();
        if (GetList != null)
        {
            foreach (Transform child in GetList.transform)
            {
                ModelList.Add(child.gameObject);
            }
        }
        else
        {
            GetList = gameObject;
            foreach (Transform child in GetList.transform)
            {
                ModelList.Add(child.gameObject);
            }
        }

        //NativeList
        LoadList = new GameObject[ModelList.Count];
        UnLoadList = new GameObject[ModelList.Count];

        // The two arrays are separate, so changing a slot in one leaves the other alone, though
        // both hold the same GameObjects.
        for (int i = 0; i < ModelList.Count; i++)
        {
            LoadList[i] = ModelList[i];
            UnLoadList[i] = ModelList[i];
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (ActiveTrigger == TriggerType.Enter)
        {
            //Normal Trigger
            if (other.gameObject.CompareTag("mainTruck"))
            {
                // There is no guard here, so two entries within one pass run two sequences side by
                // side.
                StartCoroutine(LoadEnter());
            }

            //Destory Trigger
            if (DestroyActive)
            {
                if (other.gameObject.CompareTag("Finish"))
                {
                  
                    // The tagged object is removed 0.2 seconds after it enters.
                    Destroy(other.gameObject, 0.2f);
                }
            }

            //Spawn Trigger
            if (SpawnActive)
            {
                if (other.gameObject.CompareTag("mainTruck"))
                {
                    SpawnContinue = true;
                    // Each truck entry starts its own chain of rounds, so entering again before a
                    // chain ends leaves two chains cloning.
                    StartCoroutine(LoadEnterAI());
                }
            }

        }
    }
    /// <summary>
    /// SpawnContinue is read at the start of each round, and a round starts the next after
    /// ReSpawnTime, so clearing it on exit ends the spawning after the round that is running.
    /// Clones are placed at each template child's position.
    /// </summary>
    IEnumerator LoadEnterAI()
    {
        if (SpawnContinue)
        {
            // GetList stays null until GetObjectList runs or it is set in the Inspector. In that
            // case no clones are made and no next round is scheduled.
            if (GetList != null)
            {
                foreach (Transform child in GetList.transform)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    // Clones get no parent, so they remain when this trigger's object is disabled.
                    Instantiate(child.gameObject, child.transform.position, child.transform.rotation);

                }
                yield return new WaitForSeconds(ReSpawnTime);
                // Each round starts a fresh coroutine instead of looping, so the chain runs as a
                // series of coroutines on this component.
                StartCoroutine(LoadEnterAI());
            }
        }else
        {
            StopCoroutine(LoadEnterAI());
        }
    }
    IEnumerator LoadEnter()
    {
        //LOad and Unload Active on Enter Event 
        if (Load == true)
        {
            // The first item stands for the whole list: items are activated only when it is
            // inactive, whatever state the rest are in.
            if (LoadList[0].activeInHierarchy == false)
            {
                for (int i = 0; i < LoadList.Length; i++)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    LoadList[i].SetActive(true);
                }
            }
        }
        if (UnLoad == true)
        {
            if (LoadList[0].activeInHierarchy == true)
            {
                for (int i = 0; i < LoadList.Length; i++)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    LoadList[i].SetActive(false);
                }
            }
        }
        StopCoroutine(LoadEnter());
    }
    void OnTriggerStay(Collider other)
    {
        if (ActiveTrigger == TriggerType.Stay)
        {
            if (other.gameObject.CompareTag("mainTruck") == true && !StayRunning)
            {
                // OnTriggerStay fires every physics step, so a new sequence starts only once the
                // last one has ended.
                StartCoroutine(LoadStay());
            }
        }
    }
    IEnumerator LoadStay() {
        // Set before the first yield, so the guard already holds during the same physics step that
        // started this.
        StayRunning = true;
        if (Load == true)
        {
            if (LoadList[0].activeInHierarchy == false)
            {
                for (int i = 0; i < LoadList.Length; i++)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    LoadList[i].SetActive(true);
                }
            }
        }
        if (UnLoad == true)
        {
            if (LoadList[0].activeInHierarchy == true)
            {
                for (int i = 0; i < LoadList.Length; i++)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    LoadList[i].SetActive(false);
                }
            }
        }
        // Reached only after both passes finish. With five items, SpawnTime 0.2 and both flags
        // set, the next Stay sequence waits 2 seconds.
        StayRunning = false;
        StopCoroutine(LoadStay());
    }
    void OnTriggerExit(Collider other)
    {
        if (ActiveTrigger == TriggerType.Exit)
        {
            if (other.gameObject.CompareTag("mainTruck"))
            {
                if (Load == true)
                {
                    // Unlike the Enter and Stay paths, this changes every item in the same frame,
                    // with no SpawnTime delay and no check of the first item.
                    foreach (GameObject g in LoadList)
                        g.SetActive(true);
                    
                }
                if (UnLoad == true)
                {
                    // UnLoadList holds the same children as LoadList after GetObjectList, but it
                    // can be set separately in the Inspector.
                    foreach (GameObject g in UnLoadList)
                        g.SetActive(false);
                    
                }
            }
            //Destory Trigger
            if (DestroyActive)
            {
                if (other.gameObject.CompareTag("Finish"))
                {
                    Destroy(other.gameObject, 0.2f);
                }
            }


            //Spawn Trigger
            if (SpawnActive)
            {
                if (other.gameObject.CompareTag("mainTruck"))
                {
                    SpawnContinue = false;
                   
                }
            }

        }
    }
    IEnumerator LoadExit() {
        if (Load == true)
        {
            if (LoadList[0].activeInHierarchy == false)
            {
                for (int i = 0; i < LoadList.Length; i++)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    LoadList[i].SetActive(true);
                }
            }
        }
        if (UnLoad == true)
        {
            if (LoadList[0].activeInHierarchy == true)
            {
                for (int i = 0; i < LoadList.Length; i++)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    LoadList[i].SetActive(false);
                }
            }
        }
        StopCoroutine(LoadExit());
    }

}
