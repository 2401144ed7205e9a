using UnityEngine;

public class AudioControllerLocal : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        // Keeps this object, and its audio, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update() {

    }
}
