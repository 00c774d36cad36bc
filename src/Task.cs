/*
 * Names a goal by its kind and target count, and keeps its progress as a float in PlayerPrefs
 * under key, clamped to the 0 to 1 range on each write.
 */
using UnityEngine;

public class Task
{
	public enum Type
	{
		BestScore,
		BestStage,
		BestStreak,
		TotalKills,
		BossKills,
		TotalGold,
		CutArm,
		CutInTwo,
		HeadChop,
		AllyKills,
		HeroKills
	}
	
	public Type type;
	public int num;
	public string key;
	
	public Task(Type type, int num)
	{
		this.type = type;
		this.num = num;
	}
	
	public float GetProgress()
	{
		return PlayerPrefs.GetFloat(key);
	}
	
	public void SetProgress(float progress)
	{
		PlayerPrefs.SetFloat(key, Mathf.Clamp01(progress));
	}
}
