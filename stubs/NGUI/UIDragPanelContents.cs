// Stand-in for NGUI's UIDragPanelContents: marks an object that drags its panel.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
}
