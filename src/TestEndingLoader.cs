using UnityEngine;
using UnityEngine.SceneManagement;

public class TestEndingLoader : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Replaces the current scene with Ending as soon as this object starts.
        SceneManager.LoadScene("Ending");  
    }
}
