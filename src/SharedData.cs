/*
 * Holds the objectives as three TaskLevels of three Tasks each. TaskLevel's constructor stamps
 * each task with a key built from its level and index, so the third task of level 1 gets
 * Level1Task2.
 */
using UnityEngine;

public class TaskLevel
{
	public Task[] tasks;
	
	public TaskLevel(int level, params Task[] tasks)
	{
		for(int i = 0; i < tasks.Length; i++)
		{
			// This writes into the Task objects that were passed in, which are then kept as the
			// level's array.
			tasks[i].key = string.Format("Level{0}Task{1}", level, i);
		}
		this.tasks = tasks;
	}
}

public class SharedData
{
	public static TaskLevel[] taskForLevel = new TaskLevel[]
	{
		new TaskLevel(0, new Task(Task.Type.TotalKills, 30), new Task(Task.Type.CutArm, 5), new Task(Task.Type.BestStage, 3)),
		new TaskLevel(1, new Task(Task.Type.BestScore, 2000), new Task(Task.Type.HeadChop, 10), new Task(Task.Type.TotalGold, 500)),
		new TaskLevel(2, new Task(Task.Type.BossKills, 2), new Task(Task.Type.CutInTwo, 20), new Task(Task.Type.BestStreak, 40))
	};
}
