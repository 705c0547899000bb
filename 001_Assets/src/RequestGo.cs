using UnityEngine;
using System.Collections;

public class RequestGo : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Coroutines started here stop if this object is destroyed or deactivated.
    /// </summary>
    public void StartRequest(IEnumerator _enumerator)
    {
        StartCoroutine(_enumerator);
    }
}
