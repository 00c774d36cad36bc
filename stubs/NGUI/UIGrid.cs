// Stand-in for NGUI's UIGrid: lays its active children in a column.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	public void Reposition ()
	{
		int row = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf)
				t.localPosition = new Vector3(0, 0f - cellHeight * row++, 0);
		}
	}
}
