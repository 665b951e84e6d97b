using UnityEngine;

//Script on the body of every skin (the physics calls it)
public class PlayerCollision : MonoBehaviour
{
    //particle shown while the player runs
    public GameObject speedParticle;
}
