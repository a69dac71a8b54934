/*
 * Shows the chosen custom level's name and starts a scene change to play, edit or create a level.
 * The chosen name goes to the next scene through the "ChosenCustomLevel" PlayerPrefs key. Every
 * scene change first waits for a fade on the "_SceneManager" object. The path and name fields are
 * public and are set from outside this class.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CustomLevelPanel : MonoBehaviour
{
    public string levelChosenPath;
    public string levelChosenName;
    public Text levelChosenText;


	void Start ()
    {
        
	}
	
	void Update ()
    {
	    if (levelChosenName != string.Empty)
        {
            levelChosenText.text = levelChosenName;
        }
        if (levelChosenName == string.Empty)
        {
            levelChosenText.text = "Please choose a level or create a new one";
        }
	}

    public void PlayChosenCustomLevel()
    {
        // Play and edit act only once a path is set, but the value stored for the next scene is
        // the name, not the path.
        if (levelChosenPath != string.Empty)
        {
            PlayerPrefs.SetString("ChosenCustomLevel", levelChosenName);
            StartCoroutine(ChangeLevel("CustomMapPlay"));
        }
    }

    public void EditCustomLevel()
    {
        if (levelChosenPath != string.Empty)
        {
            PlayerPrefs.SetString("ChosenCustomLevel", levelChosenName);
            StartCoroutine(ChangeLevel("MapBuilderStaging"));
        }
    }

    public void CreateCustomLevel()
    {
        // "New map" is stored in the same key in place of a chosen level name.
        PlayerPrefs.SetString("ChosenCustomLevel", "New map");
        StartCoroutine(ChangeLevel("MapBuilderStaging"));
    }


    IEnumerator ChangeLevel(string toScene)
    {
        // BeginFade returns the fade's duration, and the scene loads only after that wait.
        float fadeTime = GameObject.Find("_SceneManager").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel(toScene);
    }
}
