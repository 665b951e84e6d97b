using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Player : MonoBehaviour
{

    //Static instance for easy pass
    public static Player instance;

    //Player speed running
    public float playerSpeed = 5.0f;

    //parameters of Player (min and max sizes)
    public float maxSize = 7f;
    public float minSize = 1f;

    public float touchSpeed = 2f;

    //Our player moving or not
    public bool move;

    //Our player in game or not
    public bool isGame;

    //rb position - variables for size changing
    float positionTen;

    //width and height of the screen
    float width;
    float height;

    //Position of the touch
    Vector3 position;

    //y position of last touch
    float previousPos = -10f;

    //players rigidbody
    public Rigidbody rb;

    //player casting quad (shadow of the player)
    public GameObject CastQuad;

    void Awake()
    {
        instance = this;
        width = Screen.width;
        height = Screen.height;

        Application.targetFrameRate = 60;
    }

    void FixedUpdate()
    {
        //if move==true then Player moving
        if (move)
        {
            Move();
        }
    }


    void Update()
    {
        //if changed position in Z, then change harvest position
        if(positionTen!=Mathf.Round(rb.GetComponent<Transform>().position.z))
        {
            positionTen = Mathf.Round(rb.GetComponent<Transform>().position.z);
            MapGenerator.instance.harvestPosZ = positionTen - 20;
        }

        //Changing size script
        UpdateSize();

        //if we not move at the beginning and we didnt start the game, we need to touch somewhere the screen to start the game
        if (!move && !isGame)
        {
            TouchToStart();
        }
    }

    //Function for Continue - get the ads (check at the InitializeAdsScript script)
    public void CountinueGame()
    {
        //Function that is used when we have to spawn player after showing the ads after loosing the game
        rb.GetComponent<PlayerCollision>().speedParticle.SetActive(true);
        ScoreAndHealth.instance.ContinueHealth();
        move = true;
        isGame = true;
        rb.GetComponent<Animator>().SetTrigger("HideSkin");
        rb.GetComponent<Animator>().ResetTrigger("ShowSkin");

    }

    //Reset game - back to the start
    public void ResetGame()
    {
        rb.GetComponent<PlayerCollision>().speedParticle.SetActive(false);
        move = false;
        isGame = false;
        MapGenerator.instance.DeleteObstacles();
        CastQuad.transform.position = new Vector3(0, 0, -20);
        rb.GetComponent<Animator>().SetTrigger("ShowSkin");
        rb.GetComponent<Animator>().ResetTrigger("HideSkin");
        gameObject.transform.localScale = new Vector3(3f,3f, instance.transform.localScale.z);
    }

    //Touc to start the game
    private void TouchToStart()
    {
        //if the player stop - start the game when player starts touch the screen
        if(Input.touchCount>0)
        {
            //get the touch
            Touch touch = Input.GetTouch(0);

            if(touch.phase == TouchPhase.Began)
            {
                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)){return;}

                move = true;
                ButtonsReference.instance.buttonToGame.onClick.Invoke();
                ScoreAndHealth.instance.ResetHealth();
                ScoreAndHealth.instance.ResetScore();
                isGame = true;
                rb.GetComponent<PlayerCollision>().speedParticle.SetActive(true);
                rb.GetComponent<Animator>().SetTrigger("HideSkin");
                rb.GetComponent<Animator>().ResetTrigger("ShowSkin");
            }
        }
    }

    private void Move()
    {
        //MOVE player in z poz
        rb.GetComponent<Transform>().position = new Vector3(0, rb.GetComponent<Transform>().position.y, rb.GetComponent<Transform>().position.z + Time.deltaTime * playerSpeed);
    }

    private void UpdateSize()
    {
        //if some touches are released
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            //if player starts scrolling then save the position of first point touch
            if (touch.phase == TouchPhase.Moved)
            {
                //Not for UI
                if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)){return;}

                Vector2 pos = touch.position;
                pos.y = pos.y / height;

                position = new Vector3(-pos.x, pos.y, 0.0f);

                //If it is first swith, set currnet poz to previous
                if(previousPos< -3)
                {
                    previousPos = pos.y;
                }

                //changing of difference 
                float move = (pos.y - previousPos) * touchSpeed;

                //If resizing is between min and max poz then do shiftSize
                if (transform.localScale.x - move >= minSize && transform.localScale.x - move <= maxSize)
                {
                    CastQuad.transform.localScale = new Vector3(transform.localScale.x - move, transform.localScale.y + move, transform.localScale.z);

                    transform.localScale = new Vector3(transform.localScale.x - move, transform.localScale.y + move, transform.localScale.z);

                }

                //if resizing is less than min size then set player's poz to this one
                else if(transform.localScale.x - move <= minSize)
                {
                    CastQuad.transform.localScale = new Vector3(minSize, maxSize, transform.localScale.z);

                    transform.localScale = new Vector3(minSize,maxSize, transform.localScale.z);
                }

                //if resizing is more than max size then set player's poz to this one
                else if (transform.localScale.x - move >= maxSize)
                {
                    CastQuad.transform.localScale = new Vector3(maxSize, minSize, transform.localScale.z);

                    transform.localScale = new Vector3(maxSize, minSize, transform.localScale.z);
                }

                previousPos = pos.y;
            }

            //if we relase finger from the screen then reset previous position to need one to stop player from bugging (not shifting when we dont touch the screen)
            if (touch.phase == TouchPhase.Ended)
            {
                previousPos = -10f;
            }
        }
    }

    public void OnCollisionPlayer()
    {
        //Function in this script because player's rigidbody is here
        //Force to player (backwards and upwards)
        rb.GetComponent<PlayerCollision>().speedParticle.SetActive(false);
        move = false;
        rb.AddForce(Vector3.up* 150);
        rb.AddForce(Vector3.back* 500);

        StartCoroutine(resetVelocityInSecond(0.8f));


    }

    //Reset move after time
    IEnumerator resetVelocityInSecond(float sec)
    {
        yield return new WaitForSeconds(sec);

        rb.GetComponent<PlayerCollision>().speedParticle.SetActive(true);
        move = true;
    }
}
