/*
 * Component holding a speed value; its Start and Update methods do nothing.
 */
using UnityEngine;

public class testChoose : MonoBehaviour {

	public float speed;

	void Start () {

	}

	void Update () {
	}
}
