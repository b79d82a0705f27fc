/*
 * Jumps straight to build-index scene 1 as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class loading : MonoBehaviour
{
    void Start() {
        Application.LoadLevel(1);
    }

    void Update() {

    }

    public void runscene() {

    }
}
