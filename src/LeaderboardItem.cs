/*
 * Holds references to one leaderboard row's rank, name and score labels, avatar, color tween and
 * drag component.
 */
using UnityEngine;

public class LeaderboardItem : MonoBehaviour {
	
	public UILabel rankLabel;
	public UILabel nameLabel;
	public UILabel scoreLabel;
	public UITexture avatar;
	public UITweener colorTween;
	public UIDragPanelContents drag;
	
	
}
