using UnityEngine;

public class Test : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        // Only direct children are searched. If no child is named "ADD_", the .gameObject access
        // throws.
        GameObject test = transform.FindChild("ADD_").gameObject;

        Debug.Log(test.name + "x" + test.transform.tag);
    }

    // Update is called once per frame
    void Update() {
    }
}
