using UnityEngine;

public class CameraController : MonoBehaviour
{
    //Static for easy pass from other scripts
    public static CameraController instance;

    //Player position
    public GameObject player;

    //Camera offset
    Vector3 offset;

    private void Awake()
    {
        instance = this;
    }
    

    void Start()
    {
        //assign to offset diference between camera and player position
        offset = transform.position - player.transform.position;
    }

    void LateUpdate()
    {
        //LateUpdate has to be used for camera move in game

        transform.position = player.transform.position + offset;
    }
}
