/*
 * Each frame, any object tagged Crowd (collected once in Start) that is closer than 0.3 units puts
 * the attached EnemyAI into Attack and takes a knife attack on its CrowdAI.
 */
using UnityEngine;

public class EnemySight : MonoBehaviour
{
	GameObject[] crowd;
	float enemySightCollision = 0.3f;

	void Start()
	{
		crowd = GameObject.FindGameObjectsWithTag("Crowd");
	}

	// Update is called once per frame
	void Update()
	{
		for (int i = 0; i < crowd.Length; i++)
		{
			float distance = Vector3.Distance(crowd[i].transform.position, transform.position);
			if (distance < enemySightCollision)
			{
				// This runs again on every frame the crowd member stays within range.
				EnemyAI enemyAI = GetComponent<EnemyAI>();
				enemyAI.SetState(EnemyAI.States.Attack);
				crowd[i].GetComponent<CrowdAI>().ReceivedKnifeAttack(false,0.0f);
			}
		}
	}
}
