/*
 * Builds a button in the panel for each .txt file in the persistent data folder. Each button gets
 * the file name without its extension, the full path and a 1-based index. The panel's bottom edge
 * is then stretched to fit the list.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CustomLevelManager : MonoBehaviour
{
    private System.IO.DirectoryInfo dir;
    private System.IO.FileInfo[] info;
    public GameObject customLevelPanel;
    public GameObject customLevelPrefab;

    private void Start()
    {
        dir = new System.IO.DirectoryInfo(Application.persistentDataPath);
        info = dir.GetFiles("*.txt");
        int counter = 0;
        foreach (System.IO.FileInfo fileInfo in info)
        {
            counter++;
            // Cuts off the four-character ".txt" suffix, so "Castle.txt" becomes "Castle".
            string fileName = fileInfo.Name.Substring(0, fileInfo.Name.Length - 4);
            var customLevel = Instantiate(customLevelPrefab);
            customLevel.transform.SetParent(customLevelPanel.transform);
            customLevel.GetComponent<CustomLevelButton>().SetCustomLevelData(fileName, fileInfo.ToString(), counter);
        }
        Debug.Log(customLevelPanel.GetComponent<RectTransform>().anchorMax);
        // Each button past the sixth moves the bottom offset down 40 units: 9 files give -120,
        // while 4 files give +80.
        customLevelPanel.GetComponent<RectTransform>().offsetMin = new Vector2(customLevelPanel.GetComponent<RectTransform>().offsetMin.x, 
                                                                             -40 * (counter - 6));
    }
	

}
