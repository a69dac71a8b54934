/*
 * Loads the custom level named in the "ChosenCustomLevel" PlayerPrefs key from its .txt file in
 * persistent data. The first 13 characters of each of its first 13 lines go into the Map's 13×13
 * array. The Map then builds tiles, background, border and city from that array. Awake finds the
 * Map so that Start and the coroutine can use it.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Text;

public class CustomMapPlay : MonoBehaviour
{
    public string levelName;
    private string filePath;
    public WWW mapData;
    public Map map;

    void Awake()
    {
        map = FindObjectOfType<Map>();
    }

    void Start()
    {
        levelName = PlayerPrefs.GetString("ChosenCustomLevel");
        filePath = Application.persistentDataPath + "/" + levelName + ".txt";
        StartCoroutine(LoadFromTextFile());

    }

    IEnumerator LoadFromTextFile()
    {
        if (File.Exists(filePath))
        {
            mapData = new WWW("file://" + filePath);
            yield return mapData;
            // Lines are split on '\n' only, so CRLF files keep a trailing '\r' that lies past the
            // 13 characters read.
            string[] lines = mapData.text.Split("\n"[0]);
            if (lines != null)
            {
                for (int i = 0; i < 13; i++)
                {
                    for (int j = 0; j < 13; j++)
                    {
                        map.MapArray[i, j] = lines[i][j].ToString();

                    }
                }
            }
        }
        // If the file is missing, the map is still built from whatever the Map's array already
        // holds.
        map.CreateGameMap();
        map.CreateBackGround();
        map.CreateBorder();
        map.CreateCity();
    }
}
