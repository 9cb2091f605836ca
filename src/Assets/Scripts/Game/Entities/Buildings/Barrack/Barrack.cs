/*
 * Runs a troop-producing building whose slots pair each entry in troopsInConstruct with the same
 * index in troopsAlive. Initialize finds the scene managers by tag and builds the slots. Update
 * then advances each assigned slot's timer and, when it finishes, asks TroopManager for a troop,
 * places it and routes it toward the rally point. A troop's death clears its slot, charges its
 * death cost and restarts that slot's timer so the troop is rebuilt. isBusy reports whether any
 * slot was still counting this frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Barrack : MonoBehaviour
{
    public const string BARRACK_TAG = "Barrack";
    public TypeBarrack typeBarrack;
    public UIBarrackMenu menuBarrack;
    public GameObject EmptyBarrackPrefab;
    public TypeBarrack[] barracksAvailable;
    public AdminTroopsPanel adminTroopsPanel;
    protected TroopManager troopManager;
    public Vector3 mTarget;
    public Vector3 closestNodePosition;
    public Vector3 rallyPointPosition;
    protected bool mIsBusy;
    public string sprite;
    public BarrackShortcutButton shortcutButton;
    public VisibilityNotifier meshVisibilityNotifier;
    /// <summary>
    /// Holds one entry per slot; a slot whose typeTroop is None is idle.
    /// </summary>
    public List<TroopInConstruct> troopsInConstruct = new List<TroopInConstruct>();
    /// <summary>
    /// Indexed by slot, with null where no living troop occupies that slot.
    /// </summary>
    public Troop[] troopsAlive = new Troop[0];
    public int m_maxPopulation = 4;
    public TypeTroop[] troopsAvailable = new TypeTroop[0];
    protected UIMoneyBannerManager uiMoneyBannerManager;
    protected AudioManager audioManager;
    public AudioClip onClickSound;
    public AIGraphNode barrackStartingNode;

    public int maxPopulation
    {
        get
        {
            return m_maxPopulation;
        }
        set
        {
            // Resizes both slot collections in step. Growing from 4 to 6 copies the 4 troops into
            // a 6-long array and appends 2 empty slots. Shrinking from 4 to 2 keeps the first 2
            // troops and trims the slot list to 2.
            if (m_maxPopulation != value)
            {
                Troop[] aux = new Troop[value];
                if (m_maxPopulation > value)
                {
                    System.Array.Copy(troopsAlive, aux, value);
                }
                else
                {
                    System.Array.Copy(troopsAlive, aux, troopsAlive.Length);
                    for (int i = m_maxPopulation; i < value; i++)
                    {
                        troopsInConstruct.Add(new TroopInConstruct());
                    }
                }
                troopsAlive = aux;
                if (troopsInConstruct.Count > value)
                {
                    troopsInConstruct.RemoveRange(value, troopsInConstruct.Count - value);
                }
                m_maxPopulation = value;
            }
        }
    }

    public bool isBusy
    {
        get
        {
            return mIsBusy;
        }
    }

	// Use this for initialization
	void Start () {
	}

    public void Initialize(bool showMenu = true)
    {
        if (uiMoneyBannerManager == null)
        {
            uiMoneyBannerManager = GameObject.FindGameObjectWithTag("GUIMoneyBannerManager").GetComponent<UIMoneyBannerManager>();
        }
        if (troopManager == null)
        {
            troopManager = GameObject.FindGameObjectWithTag("TroopManager").GetComponent<TroopManager>();
        }
        if (adminTroopsPanel == null)
        {
            adminTroopsPanel = GameObject.FindGameObjectWithTag("UIAdminTroops").GetComponent<AdminTroopsPanel>();
        }
        if (menuBarrack == null)
        {
            menuBarrack = GameObject.FindGameObjectWithTag("BarrackMenu").GetComponent<UIBarrackMenu>();
        }
        if (audioManager == null)
        {
            audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        }
        
        // The setter returns at once when the value is unchanged, so this assignment leaves the
        // collections as they are; troopsAlive is then reset to all nulls.
        maxPopulation = maxPopulation;
        troopsAlive = new Troop[maxPopulation];
        // Troops are routed toward this node, and the rally point starts on it.
        AIGraphNode closestNode = AIGraphNode.FindClosestNodeToPoint(transform.position);
        closestNodePosition = closestNode.transform.position;
        rallyPointPosition = closestNodePosition;
        // Appends maxPopulation idle slots to whatever the list already holds.
        for (int i = 0; i < maxPopulation; i++)
        {
            troopsInConstruct.Add(new TroopInConstruct());
        }
        if (showMenu)
        {
            ShowMenu();
        }
        if (shortcutButton != null && meshVisibilityNotifier != null)
        {
            shortcutButton.barrack = this;
            // Removing before adding keeps a single subscription when Initialize runs more than
            // once.
            meshVisibilityNotifier.listeners -= ActivateShortcutButton;
            meshVisibilityNotifier.listeners += ActivateShortcutButton;
            shortcutButton.gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Cleared each frame and set again only by a slot that is still mid-construction.
        mIsBusy = false;
        for (int i = 0; i < troopsInConstruct.Count; i++)
        {
            TroopInConstruct troopInConstruct = troopsInConstruct[i];

            // Idle slots are held at completion, so they neither count as busy nor spawn.
            if (troopInConstruct.typeTroop == TypeTroop.None)
            {
                troopInConstruct.currentConstructTime = troopInConstruct.totalConstructTime;
            }
            else if (troopInConstruct.currentConstructTime < troopInConstruct.totalConstructTime)
            {
                troopInConstruct.currentConstructTime += Time.deltaTime;
                // Crossing the total spawns once, then the timer is pinned at the total. With a 5
                // s total, 4.98 plus a 0.03 s frame reaches 5.01, spawns, and stays at 5 until
                // WaitToConstructTime resets it.
                if (troopInConstruct.currentConstructTime >= troopInConstruct.totalConstructTime)
                {
                    if (troopInConstruct.typeTroop != TypeTroop.None)
                    {
                        ConstructTroop(troopInConstruct.typeTroop, rallyPointPosition, i);
                        troopInConstruct.currentConstructTime = troopInConstruct.totalConstructTime;
                    }
                }
                else
                {
                    mIsBusy = true;
                }
            }
        }
	}

    void OnDestroy()
    {
        // Unsubscribing stops surviving troops from calling OnTroopDeath on a destroyed barrack.
        foreach (Troop troop in troopsAlive)
        {
            if (troop != null)
            {
                troop.damageable.listeners -= OnTroopDeath;
            }
        }
    }

    public void OnClick()
    {
        ShowMenu();
        if (onClickSound != null)
        {
            audioManager.PlayFXAtPoint(onClickSound, transform.position);
        }
    }

    public void ShowMenu()
    {
        if (menuBarrack == null)
        {
            menuBarrack = GameObject.FindGameObjectWithTag("BarrackMenu").GetComponent<UIBarrackMenu>();
        }
        menuBarrack.barrack = this;
        menuBarrack.SetActiveMenu(this);
        adminTroopsPanel.InitializeMenu(troopsInConstruct, gameObject);        
    }

    public void HideBarrack()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// The button is visible exactly when the notifier passes deactivate as false.
    /// </summary>
    void ActivateShortcutButton(GameObject barrackMeshObject, bool deactivate)
    {
        if (shortcutButton != null)
        {
            shortcutButton.gameObject.SetActive(!deactivate);
        }
    }

    public void ConstructTroop(TypeTroop typeTroop, Vector3 lastPosition, int slotSelected)
    {
        Troop troop = troopManager.ConstructTroop(typeTroop, this);
        Vector3 position = transform.position;
        // Spreads spawns up to half a unit on x and z so troops don't stack; y is forced to 0.
        position = new Vector3(position.x + UnityEngine.Random.Range(-0.5f, 0.5f), 0f, position.z + UnityEngine.Random.Range(-0.5f, 0.5f));
        troop.transform.position = position;
        troop.gameObject.SetActive(true);

        Selectable troopSelectable = troop.gameObject.GetComponentInChildren<Selectable>();
        audioManager.PlayFXAtPoint(troopSelectable.onSelectAudio, transform.position);

        SteeringSeekPath seekToNode = troop.GetComponentInChildren<SteeringSeekPath>();
        if (seekToNode != null)
        {
            bool hasPath;
            List<Vector3> addPath = new List<Vector3>() { closestNodePosition };
            // When lastPosition is the barrack's own position, the troop just walks to the nearest
            // graph node; otherwise a full path to that point is computed. Unity compares these
            // vectors approximately.
            if (lastPosition != transform.position)
            {
                addPath = troop.CalculatePathTo(lastPosition, out hasPath);
            }
            seekToNode.path = addPath;
        }
        troopsAlive[slotSelected] = troop;
        // The subscription lets OnTroopDeath find and clear this slot later.
        troop.damageable.listeners += OnTroopDeath;
    }

    public void SellTroopInSlot(int idSlot)
    {
        // Out-of-range ids are ignored. Clearing the type makes Update stop timing the slot, while
        // any living troop in it stays in troopsAlive.
        if (idSlot >= 0 && idSlot < troopsInConstruct.Count)
        {
            troopsInConstruct[idSlot].typeTroop = TypeTroop.None;
            adminTroopsPanel.InitializeMenu(troopsInConstruct, gameObject);
        }
    }

    public void OnTroopDeath(Damageable damageable)
    {
        damageable.listeners -= OnTroopDeath;
        // Matches by the damageable's GameObject and handles only the first slot found.
        for (int i = 0; i < maxPopulation; i++)
        {
            Troop aux = troopsAlive[i];
            if (aux != null && aux.damageable.gameObject == damageable.gameObject)
            {
                // The dying troop is still counted at this point, so a type sold out of its slot
                // yields false. With slots [A, None] and troops [A, A], either death finds 2 alive
                // against 1 slot, and the slot is cleared with no death charge and no rebuild.
                if (!CanConstruct(aux.typeTroop))
                {
                    troopsAlive[i] = null;
                    break;
                }
                troopsAlive[i] = null;

                SteeringSeekPath seekToNode = aux.GetComponentInChildren<SteeringSeekPath>();
                Vector3 positionDeath;
                // Uses the final waypoint of the troop's path when it has one, otherwise its
                // current position. This point places the banner and is stored as the rebuild
                // position.
                if (seekToNode.mPath.Count > 0)
                {
                    positionDeath = seekToNode.mPath[seekToNode.mPath.Count - 1];
                }
                else
                {
                    positionDeath = aux.transform.position;
                }
                ResourceManager.GetResourceManager().MoneyLossByDeathTroop(aux);
                uiMoneyBannerManager.Show(positionDeath, -aux.entityCost.deathCost, Color.red, false);
                // Restarting the slot timer makes Update spawn a replacement after the troop's
                // constructionTime.
                WaitToConstructTime(aux.constructionTime, aux.typeTroop, i, positionDeath);
                break;
            }
        }
    }

    /// <summary>
    /// Zeroing the current time puts the slot back into counting, which also marks the barrack
    /// busy.
    /// </summary>
    protected void WaitToConstructTime(float seconds, TypeTroop typeTroop, int id, Vector3 lastPosition)
    {
        troopsInConstruct[id].totalConstructTime = seconds;
        troopsInConstruct[id].currentConstructTime = 0f;
        troopsInConstruct[id].lastPosition = lastPosition;
    }

    public bool CanConstruct(TypeTroop typeTroop)
    {
        
        int countAlive = 0;
        for (int i = 0; i < maxPopulation; i++)
        {
            if (troopsAlive[i] != null && troopsAlive[i].typeTroop == typeTroop)
            {
                countAlive++;
            }
        }
        int countConstruct = 0;
        for (int i = 0; i < troopsInConstruct.Count; i++)
        {
            if (troopsInConstruct[i].typeTroop == typeTroop)
            {
                countConstruct++;
            }
        }

        // Returns false only when fewer slots are assigned this type than there are living troops
        // of it; equal counts allow construction.
        if (countConstruct < countAlive)
        {
            return false;
        }

        return true;
    }
}
