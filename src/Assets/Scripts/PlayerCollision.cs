using UnityEngine;

//Script on the body of every skin (the physics calls it)
public class PlayerCollision : MonoBehaviour
{
    //particle shown while the player runs
    public GameObject speedParticle;

    //Hit a wall
    void OnCollisionEnter(Collision collision)
    {
        //floors are not walls
        if (collision.gameObject.tag != "Obstacle") { return; }

        //the wall doesn't stand anymore (one wall - one health and no score), SpawnObstacle sets it active again
        foreach (Transform ch in collision.transform.parent)
        {
            ch.gameObject.SetActive(false);
        }

        ScoreAndHealth.instance.SubstractHealth(1);

        if (ScoreAndHealth.instance.health > 0)
        {
            Player.instance.OnCollisionPlayer();
        }

        //lose - stop the player and show the lose screen
        else
        {
            Player.instance.move = false;
            speedParticle.SetActive(false);
            ButtonsReference.instance.buttonToLose.onClick.Invoke();
            FindObjectOfType<InitializeAdsScript>().JustShowVideo();
        }
    }

    //Passed the wall (trigger behind it)
    void OnTriggerEnter(Collider other)
    {
        ScoreAndHealth.instance.AddScore(1);

        //shadow goes to the next wall
        MapGenerator.instance.SetTransparentHelper();
    }
}
