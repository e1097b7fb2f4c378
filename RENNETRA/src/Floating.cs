/*
 * Bobs the object along a sine around its start height and jitters x by up to ±noise each frame,
 * keeping its start z.
 */
using UnityEngine;

public class Floating : MonoBehaviour {

    public float amplitude; // 最大距离
	public float speed; // 上下浮动速度
	public float noise; // 噪音

	private float startY;
    private Vector3 tempPos;

    private float orgX;

	void Start () {
        tempPos = transform.position;
		startY = transform.position.y;

        orgX = tempPos.x;
	}
	
	void Update () {
        tempPos.y = startY + amplitude * Mathf.Sin(speed * Time.time);
        tempPos.x = orgX + Random.Range(-noise, noise);
        transform.position = tempPos;
	}
}
