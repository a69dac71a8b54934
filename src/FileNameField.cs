/*
 * When the scene starts, puts the MapBuilderManager's current level name into the file-name
 * field's placeholder.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class FileNameField : MonoBehaviour
{
    private MapBuilderManager mapBuilderManager;
    public Text fileNameTextField;
    public Text placeHolderTextField;

    private void Start()
    {
        mapBuilderManager = Object.FindObjectOfType<MapBuilderManager>();
        placeHolderTextField.text = mapBuilderManager.levelName;
    }
}
