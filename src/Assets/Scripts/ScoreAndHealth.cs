using UnityEngine.UI;
using UnityEngine;

//This script controls Score, Money and Health in the game, has functions to update it and some actions for updating scores (sets, reseting, textActions)
public class ScoreAndHealth : MonoBehaviour
{
    //testing
    public static ScoreAndHealth instance;


    //initalize Score, Money and Health
    public int score;
    public int defaultHealth;
    public int continueHealth;
    public int health;
    public int money;

    public Text scoreText;
    public Text scoreTextEnd;
    public Text topScoreText;
    public Text healthText;
    public Text moneyText;

    private void Awake()
    {
        //Testing
        if (instance != null)
        {
            Debug.Log("One instance of ScoreAndHealth is already using");
            return;
        }

        instance = this;
    }

    //Set lables for money and scores
    private void Start()
    {
        SetTopScore();
        LoadMoney();
    }

    //Load money at start of the game and show it on the screen
    public void LoadMoney()
    {
        //If player has saved money in PlayerPrefs then load it
        if (PlayerPrefs.HasKey("Money"))
        {
            money = PlayerPrefs.GetInt("Money");
            UpdateMoneyUI();

        }

        //if player dont have any data about money then set it to 0
        else
        {
            money = 0;
            UpdateMoneyUI();
        }

    }

    //Set top score (call at the start and when player touched top after updating UI value)
    public void SetTopScore()
    {
        //If player already score something before close, then show it
        if (PlayerPrefs.HasKey("BestScore"))
        {

            topScoreText.text = "TOP SCORE: " + PlayerPrefs.GetInt("BestScore");
        }
    }


    //Continue function (player gets continueHealth after watching the ads after loosing)
    public void ContinueHealth()
    {
        health = continueHealth;
        UpdateHealthUI();
    }


    //If you want to restart the game (set health and score to default and show it)
    public void ResetHealth()
    {
        health = defaultHealth;
        UpdateHealthUI();
    }

    //updating health
    public void UpdateHealthUI()
    {
        healthText.text = health.ToString() + "x";
    }

    //if player colect some item with AddHealth then call this function (set item and edit function if you want some other type)
    public void AddHealth(int ammount)
    {
        health += ammount;
        UpdateHealthUI();
    }

    //Substract health 
    public void SubstractHealth(int ammount)
    {
        health-= ammount;

        //dont want -hp
        if(health <= 0)
        {
            health = 0;
        }
        UpdateHealthUI();
        healthText.GetComponent<Animator>().SetTrigger("HealthDown");

    }

    //Reset score (when restarting game)
    public void ResetScore()
    {
        score = 0;
        UpdateScoreUI();
    }

    //Update Score
    public void UpdateScoreUI()
    {
        scoreTextEnd.text = score.ToString();
        scoreText.text = score.ToString();
        scoreText.GetComponent<Animator>().SetTrigger("ScoreAdd");
       

        if (PlayerPrefs.HasKey("BestScore"))
        {

            if(score > PlayerPrefs.GetInt("BestScore"))
            {
                PlayerPrefs.SetInt("BestScore", score);
                topScoreText.text = "TOP SCORE: " + score.ToString();
            }
        }
        else
        {
            PlayerPrefs.SetInt("BestScore", score);
        }
    }


    //if player win some score then call this function with ammount of score
    public void AddScore(int ammount)
    {
        score += ammount;
        UpdateScoreUI();
    }

    //Update money
    public void UpdateMoneyUI()
    {
        PlayerPrefs.SetInt("Money", money);
        moneyText.text = money.ToString();
        moneyText.GetComponent<Animator>().SetTrigger("MoneyAdd");
    }

    //similat to score (add money)
    public void AddMoney(int ammount)
    {
        money += ammount;

        if (money > 100000)
        {
            money = 100000;
        }
        UpdateMoneyUI();
    }

    //Substract any ammount of money
    public void SubstractMoney(int ammount)
    {
        money -= ammount;
        UpdateMoneyUI();
    }
}
