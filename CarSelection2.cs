/*
 * Does the same start-of-scene colouring as CarSelection, but for three enemy cars, reading the
 * chosen slot once from SceneGUI.index.
 */
using UnityEngine;

[System.Serializable]
public class CarSelection2 : MonoBehaviour
{
    /// <summary>
    /// Also needs five slots, 0 to 4. With only three enemies, one slot goes unused for each
    /// choice.
    /// </summary>
    public Material[] mats;

    public GameObject playerCar;

    public GameObject enemyCar;

    public GameObject enemy2Car;

    public GameObject enemy3Car;


    private int index;

    // Use this for initialization
    public virtual void Start()
    {
        index = SceneGUI.index;
        playerCar.GetComponent<Renderer>().material = mats[index];

        // The offsets give each enemy its own slot, different from the player's. For example,
        // index 3 gives enemyCar slot 1, enemy2Car slot 2 and enemy3Car slot 4, and leaves slot 0
        // unused. An index outside 0 to 4 leaves the enemy materials untouched.
        if (index == 0)
        {
            enemyCar.GetComponent<Renderer>().material = mats[index + 2];
            enemy2Car.GetComponent<Renderer>().material = mats[index + 1];
            enemy3Car.GetComponent<Renderer>().material = mats[index + 4];
        }

        else if (index == 1)
        {
            enemyCar.GetComponent<Renderer>().material = mats[index + 2];
            enemy2Car.GetComponent<Renderer>().material = mats[index + 3];
            enemy3Car.GetComponent<Renderer>().material = mats[index - 1];
        }

        else if (index == 2)
        {
            enemyCar.GetComponent<Renderer>().material = mats[index + 2];
            enemy2Car.GetComponent<Renderer>().material = mats[index + 1];
            enemy3Car.GetComponent<Renderer>().material = mats[index - 1];
        }

        else if (index == 3)
        {
            enemyCar.GetComponent<Renderer>().material = mats[index - 2];
            enemy2Car.GetComponent<Renderer>().material = mats[index - 1];
            enemy3Car.GetComponent<Renderer>().material = mats[index + 1];
        }

        else if (index == 4)
        {
            enemyCar.GetComponent<Renderer>().material = mats[index - 2];
            enemy2Car.GetComponent<Renderer>().material = mats[index - 3];
            enemy3Car.GetComponent<Renderer>().material = mats[index - 1];
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }
}
