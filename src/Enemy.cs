/*
 * Moves one enemy along a list of waypoint transforms, flips its Spine skeleton when a leg runs
 * far enough left or right, and removes it when it reaches the end of the path on some map types
 * or when its hp reaches zero. Start loads stats through CSVReader, scales hp by game mode and
 * fixes healthMax. Update then moves the enemy each frame unless the game is over, won or stopped.
 * Several public methods set timed flags for burn, slow, stun and knockback, and Update reads
 * these flags to pick speed and direction. Both dying and leaking remove the object from
 * GamePlayManager.arrEnemies before destroying it.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Enemy : MonoBehaviour
{
    public float mHp;
    public float mSpeed;
    public float mMushroom;
    public float mGold;
    public float mDamage;
    public float mResistance;
    public string ID;
    public bool isBoss;
    /// <summary>
    /// Tracks which way the skeleton currently faces, so a flip only happens when the direction of
    /// travel actually changes.
    /// </summary>
    private bool isRight;
    [SerializeField]
    public float hp { get { return mHp; } set { mHp = value; } }
    [SerializeField]
    public float speed { get { return mSpeed; } set { mSpeed = value; } }
    [SerializeField]
    public float mushroom { get { return mMushroom; } set { mMushroom = value; } }
    [SerializeField]
    public float gold { get { return mGold; } set { mGold = value; } }
    [SerializeField]
    public float damage { get { return mDamage; } set { mDamage = value; } }
    [SerializeField]
    public float resistance { get { return mResistance; } set { mResistance = value; } }

    private void Start()
    {
        // Runs before all the hp scaling below, so the multipliers apply to whatever mHp holds
        // after this call.
        CSVReader.getMonter(ID, this);
        // Needs at least two waypoints; the skeleton is flipped once when the first leg heads
        // left.
        if (posMove[0].position.x > posMove[1].position.x)
        {
            isRight = false;
            skeletonAnimation.skeleton.FlipX = !skeletonAnimation.skeleton.flipX;
        }
        else
        {
            isRight = true;
        }
        // The multipliers stack: base hp 100 on hard endless with countIndexEnless 2 becomes 100 ×
        // 1.7 = 170, then × 4 = 680, then × 2 × 6 = 8160. A boss map on hard with a count of 2
        // gives 100 × 1.7 × 2 × 3 = 1020.
        if (SelectMapController.isHard)
        {
            mHp = mHp * 1.7f;
        }
        if (SelectMapController.isEndless)
        {
            mHp = mHp * 4.0f;
        }
        if (SelectMapController.isEndless || SelectMapController.isBoss)
        {
            // A count of zero skips the wave multiplier rather than zeroing hp.
            if (GamePlayManager.countIndexEnless != 0)
            {
                if (SelectMapController.isEndless)
                {
                    mHp = mHp * GamePlayManager.countIndexEnless * 6f;
                }
                else
                if (SelectMapController.isBoss)
                {
                    mHp = mHp * GamePlayManager.countIndexEnless * 3f;
                }
            }
        }
        // Taken after all scaling, so the health bar starts full.
        healthMax = mHp;
        manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GamePlayManager>();
        // Seven seconds in, BackE pushes the enemy back toward the previous waypoint at its own
        // speed for two seconds.
        Invoke("BackE", 7);
    }
    public SkeletonAnimation skeletonAnimation;
    public GameObject effectDie;
    bool isBack;
    bool isBackTinyVer;
    bool isSlow;
    bool isStun;
    bool isBurn;
    /// <summary>
    /// Starts at 1, so the first target is the second waypoint rather than posMove[0].
    /// </summary>
    int waypointIndex = 1;
    GamePlayManager manager;
    float healthMax;
    public tk2dClippedSprite health;
    public GameObject GoldInceament;
    private Vector3 posMoveNeed;
    public List<Transform> posMove = new List<Transform>();
    void BackE()
    {
        backVerEnemy(2f);
    }

    void Update()
    {
        if (!GamePlayManager.isGameOver && !GamePlayManager.isWin)
        {
            if (!GamePlayManager.isStop)
            {
                // The clip's left edge moves right as hp falls: at hp 25 of healthMax 100 it
                // starts at 0.75.
                health.ClipRect = new Rect(1 - mHp / healthMax, 0, 1, 1);
                // The index only advances while it is not yet on the last waypoint, so
                // posMove[waypointIndex] never goes past the end of the list.
                if (Vector2.Distance(transform.position, posMove[waypointIndex].position) < 2f && waypointIndex < posMove.Count - 1)
                {
                    waypointIndex++;
                    // A flip needs a horizontal change of more than 10 units; legs that are mostly
                    // vertical keep the current facing.
                    if (posMove[waypointIndex].position.x - posMove[waypointIndex - 1].position.x > 10f)
                    {
                        if (!isRight)
                        {
                            skeletonAnimation.skeleton.FlipX = !skeletonAnimation.skeleton.flipX;
                            isRight = true;
                        }
                    }
                    else if (posMove[waypointIndex - 1].position.x - posMove[waypointIndex].position.x > 10f)
                    {
                        if (isRight)
                        {
                            skeletonAnimation.skeleton.FlipX = !skeletonAnimation.skeleton.flipX;
                            isRight = false;
                        }
                    }
                }
                else
                {
                    // Being within 2 units here means the enemy is at the last waypoint, because
                    // the branch above handles every earlier one.
                    if (Vector2.Distance(transform.position, posMove[waypointIndex].position) < 2f && (manager.map.Type == "0" || SelectMapController.isEndless))
                    {
                        // Destroy only takes effect after this frame, so the movement and hp code
                        // below still runs once for this enemy.
                        GamePlayManager.arrEnemies.Remove(this.gameObject);
                        Destroy(gameObject);
                        manager.health--;
                        manager.Damage();
                    }
                    else if (manager.map.Type == "1" || manager.map.Type == "5" || manager.map.Type == "4" || SelectMapController.isBoss)
                    {
                        // On map types 1, 4 and 5 or in boss mode the path loops: once the enemy
                        // sits exactly on the last waypoint, the index returns to 0 and it walks
                        // back to the first one.
                        if (Vector2.Distance(transform.position, posMove[posMove.Count - 1].position) < 0.001f)
                        {
                            waypointIndex = 0;
                        }
                    }
                }
                // Knockback takes priority. isBack moves at five times speed and isBackTinyVer at
                // normal speed, both toward the previous waypoint and only when one exists. Stun
                // halts only normal movement. At mSpeed 3 and 60 fps a normal step is 0.05 units,
                // a slowed step 0.025 and an isBack step 0.25.
                if (!isBack && !isBackTinyVer)
                {
                    if (isSlow && !isStun)
                    {
                        Vector2 targetPosition = new Vector2(posMove[waypointIndex].transform.position.x, posMove[waypointIndex].transform.position.y);
                        gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, targetPosition, Time.deltaTime * mSpeed / 2);
                    }
                    else
                        if (!isStun)
                    {
                        Vector2 targetPosition = new Vector2(posMove[waypointIndex].transform.position.x, posMove[waypointIndex].transform.position.y);
                        gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, targetPosition, Time.deltaTime * mSpeed);
                    }
                }
                else
                    if (isBack)
                {
                    if (waypointIndex > 0)
                    {
                        Vector2 targetPosition = new Vector2(posMove[waypointIndex - 1].transform.position.x, posMove[waypointIndex - 1].transform.position.y);
                        gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, targetPosition, Time.deltaTime * mSpeed * 5);
                    }
                }
                else
                            if (isBackTinyVer)
                {
                    if (waypointIndex > 0)
                    {
                        Vector2 targetPosition = new Vector2(posMove[waypointIndex - 1].transform.position.x, posMove[waypointIndex - 1].transform.position.y);
                        gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, targetPosition, Time.deltaTime * mSpeed);
                    }
                }
                if (isBurn)
                {
                    // Burn drains a flat 20 hp per second, unaffected by resistance.
                    hp -= (Time.deltaTime * 20);
                }
                if (hp <= 0)
                {
                    AudioController.Play("enemyDie");
                    Instantiate(effectDie, transform.position, transform.rotation);
                    if (!GamePlayManager.timeIncrease)
                    {
                        manager.IncreaseTime();
                    }
                    // The cast truncates: a mushroom value of 2.9 adds 2 golds, and the same
                    // amount is handed to the spawned GoldIncreament.
                    GamePlayManager.golds += (int)mushroom;
                    // Kill counters only advance in boss or endless mode, split by the isBoss flag
                    // that EnemyEffectAppear sets on spawn.
                    if (SelectMapController.isBoss || SelectMapController.isEndless)
                    {
                        if (isBoss)
                        {
                            GamePlayManager.coutBoss++;
                        }
                        else
                        {
                            GamePlayManager.countMonsters++;
                        }
                    }
                    GamePlayManager.arrEnemies.Remove(this.gameObject);
                    GameObject go = Instantiate(GoldInceament, transform.position, transform.rotation);
                    go.GetComponent<GoldIncreament>().gold = (int)mushroom;
                    Destroy(gameObject);
                }

            }
        }
    }
    public void BurnEnemy(float waitTime)
    {
        isBurn = true;
        // Cancelling first restarts the timer, so a new burn extends the effect instead of ending
        // at an earlier call's time.
        CancelInvoke("Burn");
        Invoke("Burn", waitTime);
    }
    void Burn()
    {
        isBurn = false;
    }
    //isSlow
    public void slowEnemy(float waitTime)
    {
        StartCoroutine(slow(waitTime));
    }
    /// <summary>
    /// Each call runs its own coroutine that sets the flag for waitTime seconds and then clears it.
    /// </summary>
    IEnumerator slow(float waitTime)
    {
        isSlow = true;
        yield return new WaitForSeconds(waitTime);
        isSlow = false;

    }
    //back
    public void backEnemy(float waitTime)
    {
        StartCoroutine(backPos(waitTime));
    }
    public void backVerEnemy(float waitTime)
    {
        StartCoroutine(backPosVer(waitTime));
    }
    void ScaleEnemy(Vector3 _scale)
    {
        transform.localScale = _scale;
    }
    IEnumerator backPosVer(float waitTime)
    {
        isBackTinyVer = true;
        yield return new WaitForSeconds(waitTime);
        isBackTinyVer = false;

    }
    /// <summary>
    /// Update checks isBack before isBackTinyVer, so this faster push overrides the slower one
    /// while both are set.
    /// </summary>
    IEnumerator backPos(float waitTime)
    {
        isBack = true;
        yield return new WaitForSeconds(waitTime);
        isBack = false;
    }
    //stunEnemy
    public void StunEnemy(float waitTime)
    {
        StartCoroutine(Stun(waitTime));
    }
    IEnumerator Stun(float waitTime)
    {
        isStun = true;
        yield return new WaitForSeconds(waitTime);
        isStun = false;
    }

}
