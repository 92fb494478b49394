using System;

/// <summary>
/// Energy paid to play a level. It comes back one point every SECONDS_PER_ENERGY, counted from
/// Energy.LastTimeStampTicks, up to MAX_ENERGY. Every change is saved.
/// </summary>
public class EnergyHandler {

	public const int MAX_ENERGY = 100;
	public const int ENERGY_PER_LEVEL = 20;
	public const int SECONDS_PER_ENERGY = 60;

	private static EnergyHandler instance;

	public static EnergyHandler Instance {
		get {
			if(instance == null){
				instance = new EnergyHandler();
				Energy.Load();
			}
			return instance;
		}
	}

	public bool isEnergyAvailable(){
		regainEnergy();
		return Energy.GetInstance().CurrentEnergy >= ENERGY_PER_LEVEL;
	}

	public void consumeEnergyForLevel(){
		regainEnergy();
		Energy.GetInstance().CurrentEnergy -= ENERGY_PER_LEVEL;
		Energy.Save();
	}

	public void fillFullEnergy(){
		Energy.GetInstance().CurrentEnergy = MAX_ENERGY;
		Energy.GetInstance().LastTimeStampTicks = DateTime.Now.Ticks;
		Energy.Save();
	}

	// Adds the points earned since the time stamp and moves the stamp on by the time they took;
	// at full energy the stamp just follows the clock.
	private void regainEnergy(){
		Energy energy = Energy.GetInstance();
		long now = DateTime.Now.Ticks;
		long ticksPerEnergy = TimeSpan.TicksPerSecond*SECONDS_PER_ENERGY;
		int gained = (int)((now - energy.LastTimeStampTicks)/ticksPerEnergy);
		if(energy.CurrentEnergy >= MAX_ENERGY){
			energy.LastTimeStampTicks = now;
		}else if(gained > 0){
			energy.CurrentEnergy = Math.Min(MAX_ENERGY, energy.CurrentEnergy + gained);
			energy.LastTimeStampTicks += gained*ticksPerEnergy;
		}
		Energy.Save();
	}
}
