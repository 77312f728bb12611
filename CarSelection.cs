/*
 * At scene start, this gives the player car the material chosen earlier and gives the four enemy
 * cars the other four, so no two cars share a colour. The choice arrives through the static
 * SceneGUI.index, which Start reads once, so it must be set before this scene loads.
 */
using UnityEngine;

[System.Serializable]
public class CarSelection : MonoBehaviour
{
    /// <summary>
    /// Needs at least five entries, slots 0 to 4, because the branches below reach every one of
    /// them.
    /// </summary>
    public Material[] mats;

    public GameObject playerCar;

    public GameObject enemy1Car;

    public GameObject enemy2Car;

    public GameObject enemy3Car;

    public GameObject enemy4Car;


    private int index;

    // Use this for initialization
    public virtual void Start()
    {
        index = SceneGUI.index;
        // mats[index] is read before any branch checks the range, so index must already be a valid
        // slot here.
        playerCar.GetComponent<Renderer>().material = mats[index];

        // Each branch spreads the four slots the player did not take over the enemies by fixed
        // offsets. For example, index 2 gives enemy1 slot 3, enemy2 slot 1, enemy3 slot 0 and
        // enemy4 slot 4. An index outside 0 to 4 matches no branch, and the enemies keep the
        // materials set in the scene.
        if (index == 0)
        {
            enemy1Car.GetComponent<Renderer>().material = mats[index + 1];
            enemy2Car.GetComponent<Renderer>().material = mats[index + 2];
            enemy3Car.GetComponent<Renderer>().material = mats[index + 3];
            enemy4Car.GetComponent<Renderer>().material = mats[index + 4];
        }

        else if (index == 1)
        {
            enemy1Car.GetComponent<Renderer>().material = mats[index + 1];
            enemy3Car.GetComponent<Renderer>().material = mats[index + 2];
            enemy2Car.GetComponent<Renderer>().material = mats[index + 3];
            enemy4Car.GetComponent<Renderer>().material = mats[index - 1];
        }

        else if (index == 2)
        {
            enemy1Car.GetComponent<Renderer>().material = mats[index + 1];
            enemy2Car.GetComponent<Renderer>().material = mats[index - 1];
            enemy3Car.GetComponent<Renderer>().material = mats[index - 2];
            enemy4Car.GetComponent<Renderer>().material = mats[index + 2];
        }

        else if (index == 3)
        {
            enemy1Car.GetComponent<Renderer>().material = mats[index + 1];
            enemy2Car.GetComponent<Renderer>().material = mats[index - 3];
            enemy3Car.GetComponent<Renderer>().material = mats[index - 1];
            enemy4Car.GetComponent<Renderer>().material = mats[index - 2];
        }

        else if (index == 4)
        {
            enemy1Car.GetComponent<Renderer>().material = mats[index - 4];
            enemy2Car.GetComponent<Renderer>().material = mats[index - 2];
            enemy3Car.GetComponent<Renderer>().material = mats[index - 3];
            enemy4Car.GetComponent<Renderer>().material = mats[index - 1];
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }
}
