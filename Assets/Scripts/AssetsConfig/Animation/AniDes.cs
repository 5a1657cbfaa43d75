/*
 * Destroys its own GameObject whenever Des is called.
 */
using UnityEngine;

public class AniDes : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}

	public void Des()
	{
		GameObject.Destroy(this.gameObject);
	}
}
