/// <summary>
/// The player sneaks (Run) while enemies are about and runs (ActualRun) once none are left.
/// </summary>
public class RunSneakSwitcher {

	private static RunSneakSwitcher instance;

	public static RunSneakSwitcher GetInstance(){
		if(instance == null){
			instance = new RunSneakSwitcher();
		}
		return instance;
	}

	public int EnemyCount {
		get { return Methods.findTotalEnemyInScene(); }
	}

	public void PlayRespectiveAnim(){
		PlayerControl2 player = Methods.getPlayer().GetComponent<PlayerControl2>();
		player.setPlayAnimState(EnemyCount > 0 ? PlayerControl2.AnimState.Run : PlayerControl2.AnimState.ActualRun);
	}
}
