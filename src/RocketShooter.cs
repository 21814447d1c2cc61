/*
 * Fires a copy of the laser every 0.35 s from start, parented under Galaxy at the template's
 * position. It also lowers GalaxyShooter health by 0.2 whenever this object's trigger meets an
 * object named ASTROIDS or ENEMY.
 */
using System;
using System.Collections;
using UnityEngine;

public class RocketShooter : MonoBehaviour
{
	private void Start()
	{
		galaxySh = GameObject.Find("GalaxyManager").GetComponent<GalaxyShooter>();
		InvokeRepeating("ShootEnemy", 0f, 0.35f);
	}

	private void ShootEnemy()
	{
		GameObject laser = Instantiate(this.laser);
		laser.transform.SetParent(Galaxy.transform);
		laser.transform.position = this.laser.transform.position;
		laser.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		laser.SetActive(true);
		laser.GetComponent<laser_beam>().isActive = true;
		curObj = laser;
		laser.GetComponent<AudioSource>().Play();
		// The collider becomes a trigger 0.5 s after firing. Each laser runs its own wait, which
		// ends with it if it is destroyed first.
		laser.GetComponent<laser_beam>().StartCoroutine(ActivateWeapon(laser));
	}

	private IEnumerator ActivateWeapon(GameObject laser)
	{
		yield return new WaitForSeconds(0.5f);
		laser.GetComponent<CapsuleCollider2D>().isTrigger = true;
	}

	private void OnTriggerEnter2D(Collider2D obj)
	{
		string hitName = obj.gameObject.name;
		if (hitName == "ASTROIDS" || hitName == "ENEMY")
		{
			// Each hit costs 0.2, so five hits remove a full 1.0 of health; healthUpdate is called
			// after each change.
			galaxySh.health -= 0.2f;
			galaxySh.healthUpdate();
		}
	}

	private GalaxyShooter galaxySh;

	public GameObject laser;

	public GameObject Galaxy;

	private GameObject curObj;
}
