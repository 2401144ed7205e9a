/*
 * Moves a spawn marker along one of eight tagged paths and turns it into an enemy. Start picks the
 * path list from the numbered path setting and reads an action string for ID from CSVReader.
 * Update slides the marker from waypoint to waypoint at 100 units per second. SinhQuai maps the
 * action string to a prefab slot and gives the new Enemy the same ID and path list. It also marks
 * bosses, registers the enemy in GamePlayManager.arrEnemies and then destroys the marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyEffectAppear : MonoBehaviour {
    /// <summary>
    /// SinhQuai reads prefab slots by index, so the array must hold at least 14 entries for every
    /// case to resolve.
    /// </summary>
    public GameObject[] enemies;
    public string ID;
    private int waypointIndex = 0;
    /// <summary>
    /// Holds the action string from CSVReader, which decides which prefab SinhQuai spawns.
    /// </summary>
    private string action;
    /// <summary>
    /// Compared against whole numbers 1 to 8. Each value selects the Paths object with the matching
    /// tag, and 1 uses the plain "Path" tag.
    /// </summary>
    public float path;
    List<Transform> posMove = new List<Transform>();
    void Start () {
        // Any value outside 1 to 8 leaves posMove empty, and Update's first posMove[0] lookup
        // would then throw ArgumentOutOfRangeException.
        if (path == 1)
        {
            // The list is assigned by reference, so this marker and every enemy it spawns share
            // the Paths component's own list.
            posMove = GameObject.FindGameObjectWithTag("Path").GetComponent<Paths>().pathArr;
        }
        else
            if (path == 2)
        {
            posMove = GameObject.FindGameObjectWithTag("Path2").GetComponent<Paths>().pathArr;
        }
        else
            if (path == 3)
        {
            posMove = GameObject.FindGameObjectWithTag("Path3").GetComponent<Paths>().pathArr;
        }
        else
            if (path == 4)
        {
            posMove = GameObject.FindGameObjectWithTag("Path4").GetComponent<Paths>().pathArr;
        }
        else
            if (path == 5)
        {
            posMove = GameObject.FindGameObjectWithTag("Path5").GetComponent<Paths>().pathArr;
        }
        else
            if (path == 6)
        {
            posMove = GameObject.FindGameObjectWithTag("Path6").GetComponent<Paths>().pathArr;
        }
        else
            if (path == 7)
        {
            posMove = GameObject.FindGameObjectWithTag("Path7").GetComponent<Paths>().pathArr;
        }
        else
            if (path == 8)
        {
            posMove = GameObject.FindGameObjectWithTag("Path8").GetComponent<Paths>().pathArr;
        }
        // Read once here, so the prefab choice is fixed by the ID present at Start.
        action = CSVReader.getMonterAction(ID);
    }

    void SinhQuai()
    {
        // Boss-prefixed actions (slots 3 and 8 to 12) set isBoss to true, which later sends kills
        // to GamePlayManager.coutBoss instead of countMonsters. An action with no matching case
        // spawns nothing, but the marker is still destroyed below.
        switch (action)
        {
            case "monster_shishigui":
                GameObject enemy = Instantiate(enemies[0], transform.position, enemies[0].transform.rotation);
                // Fields set right after Instantiate are in place before Enemy.Start runs, which
                // passes ID to CSVReader.getMonter and reads posMove for its initial facing.
                enemy.GetComponent<Enemy>().ID = ID;
                enemy.GetComponent<Enemy>().posMove = posMove;
                enemy.GetComponent<Enemy>().isBoss = false;
                // Registering here lets the enemy remove itself from arrEnemies when it dies or
                // leaks.
                GamePlayManager.arrEnemies.Add(enemy);

                break;
            case "monster_silingfashi":
                GameObject enemy1 = Instantiate(enemies[1], transform.position, enemies[1].transform.rotation);
                enemy1.GetComponent<Enemy>().ID = ID;
                enemy1.GetComponent<Enemy>().posMove = posMove;
                enemy1.GetComponent<Enemy>().isBoss = false;
                GamePlayManager.arrEnemies.Add(enemy1);
                break;
            case "monster_toushiche":
                GameObject enemy2 = Instantiate(enemies[2], transform.position, enemies[2].transform.rotation);
                enemy2.GetComponent<Enemy>().ID = ID;
                enemy2.GetComponent<Enemy>().posMove = posMove;
                enemy2.GetComponent<Enemy>().isBoss = false;
                GamePlayManager.arrEnemies.Add(enemy2);
                break;
            case "boss_shitouren":
                GameObject enemy3 = Instantiate(enemies[3], transform.position, enemies[3].transform.rotation);
                enemy3.GetComponent<Enemy>().ID = ID;
                enemy3.GetComponent<Enemy>().posMove = posMove;
                enemy3.GetComponent<Enemy>().isBoss = true;
                GamePlayManager.arrEnemies.Add(enemy3);
                break;
            case "monster_xiaoshu":
                GameObject enemy4 = Instantiate(enemies[4], transform.position, enemies[4].transform.rotation);
                enemy4.GetComponent<Enemy>().ID = ID;
                enemy4.GetComponent<Enemy>().posMove = posMove;
                enemy4.GetComponent<Enemy>().isBoss = false;
                GamePlayManager.arrEnemies.Add(enemy4);
                break;
            case "monster_lang":
                GameObject enemy5 = Instantiate(enemies[5], transform.position, enemies[5].transform.rotation);
                enemy5.GetComponent<Enemy>().ID = ID;
                enemy5.GetComponent<Enemy>().posMove = posMove;
                enemy5.GetComponent<Enemy>().isBoss = false;
                GamePlayManager.arrEnemies.Add(enemy5);
                break;
            case "monster_yingshenren":
                GameObject enemy6 = Instantiate(enemies[6], transform.position, enemies[6].transform.rotation);
                enemy6.GetComponent<Enemy>().ID = ID;
                enemy6.GetComponent<Enemy>().posMove = posMove;
                enemy6.GetComponent<Enemy>().isBoss = false;
                GamePlayManager.arrEnemies.Add(enemy6);
                break;
            case "monster_yuren":
                GameObject enemy7 = Instantiate(enemies[7], transform.position, enemies[7].transform.rotation);
                enemy7.GetComponent<Enemy>().ID = ID;
                enemy7.GetComponent<Enemy>().posMove = posMove;
                enemy7.GetComponent<Enemy>().isBoss = false;
                GamePlayManager.arrEnemies.Add(enemy7);
                break;
            case "boss_xiaonajia":
                GameObject enemy8 = Instantiate(enemies[8], transform.position, enemies[8].transform.rotation);
                enemy8.GetComponent<Enemy>().ID = ID;
                enemy8.GetComponent<Enemy>().posMove = posMove;
                enemy8.GetComponent<Enemy>().isBoss = true;
                GamePlayManager.arrEnemies.Add(enemy8);
                break;
            case "boss_roushan":
                GameObject enemy9 = Instantiate(enemies[9], transform.position, enemies[9].transform.rotation);
                enemy9.GetComponent<Enemy>().ID = ID;
                enemy9.GetComponent<Enemy>().posMove = posMove;
                enemy9.GetComponent<Enemy>().isBoss = true;
                GamePlayManager.arrEnemies.Add(enemy9);
                break;
            case "boss_heilong":
                GameObject enemy10 = Instantiate(enemies[10], transform.position, enemies[10].transform.rotation);
                enemy10.GetComponent<Enemy>().ID = ID;
                enemy10.GetComponent<Enemy>().posMove = posMove;
                enemy10.GetComponent<Enemy>().isBoss = true;
                GamePlayManager.arrEnemies.Add(enemy10);
                break;
            case "boss_lanpang":
                GameObject enemy11 = Instantiate(enemies[11], transform.position, enemies[11].transform.rotation);
                enemy11.GetComponent<Enemy>().ID = ID;
                enemy11.GetComponent<Enemy>().posMove = posMove;
                enemy11.GetComponent<Enemy>().isBoss = true;
                GamePlayManager.arrEnemies.Add(enemy11);
                break;
            case "boss_kulouwang":
                GameObject enemy12 = Instantiate(enemies[12], transform.position, enemies[12].transform.rotation);
                enemy12.GetComponent<Enemy>().ID = ID;
                enemy12.GetComponent<Enemy>().posMove = posMove;
                enemy12.GetComponent<Enemy>().isBoss = true;
                GamePlayManager.arrEnemies.Add(enemy12);
                break;
            case "monster_enemy_new1":
                GameObject enemy13 = Instantiate(enemies[13], transform.position, enemies[13].transform.rotation);
                enemy13.GetComponent<Enemy>().ID = ID;
                enemy13.GetComponent<Enemy>().posMove = posMove;
                enemy13.GetComponent<Enemy>().isBoss = false;
                GamePlayManager.arrEnemies.Add(enemy13);
                break;
        }
        // Runs after the switch whatever the action, so each call spawns at most one enemy and
        // ends the marker.
        Destroy(gameObject);
    }

    void Update () {
        // The tight .001 threshold works because MoveTowards lands exactly on the target once the
        // remaining gap is shorter than a step.
        if (Vector3.Distance(transform.position, posMove[waypointIndex].position) < .001f && waypointIndex < posMove.Count - 1)
        {
            waypointIndex++;

            if (posMove[waypointIndex].position.x - posMove[waypointIndex - 1].position.x > 10f)
            {
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
            }
            else if (posMove[waypointIndex - 1].position.x - posMove[waypointIndex].position.x > 10f)
            {
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
            }
        }
        // At 100 units per second and 50 fps the marker covers 2 units a frame. After the last
        // waypoint it stays there, because the index no longer advances.
        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, posMove[waypointIndex].transform.position, Time.deltaTime * 100f);
    }
}
