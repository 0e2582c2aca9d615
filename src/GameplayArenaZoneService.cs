/*
 * Counts the enemies spawned and killed in the arena and acts once kills reach 120. At that point
 * it raises the hundred-minions ending if that ending was locked when counting began, and
 * otherwise collapses the arena bridge. The counts and the ending flag reset at construction and
 * on every change into main gameplay, so one run's kills never carry into the next.
 */
using UnityEngine;

public class GameplayArenaZoneService {
	private readonly int massacreThreeshold = 120;

	private int enemiesKilled = 0;
	private int enemiesSpawned = 0;
	public int EnemiesAlive => enemiesSpawned - enemiesKilled;

	public bool EnableMassacreEnding { get; set; }
	public bool CanSpawnEnemy => Bridavia.Core.Get<IGameplayArenaSpawnBehaviour>().CanSpawn;

	ISceneService Scenes => Bridavia.Core.Get<ISceneService>();
	IProgressionService Progression => Bridavia.Core.Get<IProgressionService>();

	public GameplayArenaZoneService() {
		RefreshMassacreState();
		Scenes.onSceneChanged += OnSceneChanged;
	}

	private void RefreshMassacreState() {
		enemiesKilled = 0;
		enemiesSpawned = 0;
		// The flag is read once per reset, so unlocking the ending mid-run does not switch this
		// run to the bridge collapse.
		EnableMassacreEnding = !Progression.IsEndingUnlocked(EndingTypes.HundredMinionsMassacre);
	}

	private void OnSceneChanged(SceneData scene) {
		if(scene.HasSame(SceneTypes.Gameplay, SceneFamilies.Main)){
			RefreshMassacreState();
		}
	}
	
	public virtual void NotifyEnemySpawned() {
		enemiesSpawned++;
	}

	public virtual void NotifyEnemyKilled() {
		enemiesKilled++;
		// Because the test is >=, every kill from 120 on fires again: kills 120, 121 and 122 each
		// trigger the ending or the collapse.
		if (enemiesKilled >= massacreThreeshold) {
            if (EnableMassacreEnding) {
                Events.Trigger(new E_TriggerEndingOnGameplay { ending = EndingTypes.HundredMinionsMassacre, delay = .5f });
                return;
            }
			Events.Trigger<E_CollapseArenaBridge>();
		}
	}

}
