/// <summary>
/// Collects per-round counters for the player and the enemy, filled in by outside code, and turns
/// them into hit-rate percentages and HitLevel grades. Each side is graded on hit rate, highest
/// combo and damage, and those grades are averaged into one overall grade per side. The damage
/// grades read the opponent's Health from EnemyState.role or PlayerInfo.playerinfo, so those must
/// be set before the getters run.
/// </summary>
public class RoundClass
{
	public int playerhitrate
	{
		get
		{
			// A zero hit count is replaced by 1 to avoid dividing by zero, which gives 0%; for
			// example, 3 landed out of 4 thrown gives 0.75, returned as 75 after truncation.
			float hitrate = (float)this._playerhittargetcount / ((this._playerhitcount == 0) ? 1 : this._playerhitcount);
			return (int)(hitrate * 100f);
		}
	}

	public int enemyhitrate
	{
		get
		{
			float hitrate = (float)this._enemyhittargetcount / ((this._enemyhitcount == 0) ? 1 : this._enemyhitcount);
			return (int)(hitrate * 100f);
		}
	}

	public HitLevel PlayercomboLevel
	{
		get
		{
			// Combo grades: 8 or more is S, 6–7 is A, 4–5 is B and 2–3 is C, while 0–1 falls
			// through to D.
			if (this._playerhighestcombo >= 8)
			{
				return HitLevel.S;
			}
			if (this._playerhighestcombo >= 6 && this._playerhighestcombo < 8)
			{
				return HitLevel.A;
			}
			if (this._playerhighestcombo >= 4 && this._playerhighestcombo < 6)
			{
				return HitLevel.B;
			}
			if (this._playerhighestcombo >= 2 && this._playerhighestcombo < 4)
			{
				return HitLevel.C;
			}
			return HitLevel.D;
		}
	}

	public HitLevel EnemycomboLevel
	{
		get
		{
			if (this._enemyhighestcombo >= 8)
			{
				return HitLevel.S;
			}
			if (this._enemyhighestcombo >= 6 && this._enemyhighestcombo < 8)
			{
				return HitLevel.A;
			}
			if (this._enemyhighestcombo >= 4 && this._enemyhighestcombo < 6)
			{
				return HitLevel.B;
			}
			if (this._enemyhighestcombo >= 2 && this._enemyhighestcombo < 4)
			{
				return HitLevel.C;
			}
			return HitLevel.D;
		}
	}

	public HitLevel PlayerDamageLevel
	{
		get
		{
			RoleInfoClass enemy = EnemyState.role;
			// Damage is scored against ten times the opponent's Health: Health 50 gives 500, so
			// 400 damage is a ratio of 0.8 and grade A. With Health 0 the float division gives
			// infinity (S), or NaN when damage is also zero, which fails every test and falls to
			// D.
			int damageCount = enemy.Health * 10;
			float damageratio = (float)this._playerdamage / damageCount;
			if (damageratio >= 1f)
			{
				return HitLevel.S;
			}
			if (damageratio >= 0.8 && damageratio < 1.0)
			{
				return HitLevel.A;
			}
			if (damageratio >= 0.5 && damageratio < 0.8)
			{
				return HitLevel.B;
			}
			if (damageratio >= 0.3 && damageratio < 0.5)
			{
				return HitLevel.C;
			}
			return HitLevel.D;
		}
	}

	public HitLevel EnemyDamageLevel
	{
		get
		{
			RoleInfoClass player = PlayerInfo.playerinfo;
			int damageCount = player.Health * 10;
			float damageratio = (float)this._enemydamage / damageCount;
			if (damageratio >= 1f)
			{
				return HitLevel.S;
			}
			if (damageratio >= 0.8 && damageratio < 1.0)
			{
				return HitLevel.A;
			}
			if (damageratio >= 0.5 && damageratio < 0.8)
			{
				return HitLevel.B;
			}
			if (damageratio >= 0.3 && damageratio < 0.5)
			{
				return HitLevel.C;
			}
			return HitLevel.D;
		}
	}

	public HitLevel PlayerhitrateLevel
	{
		get
		{
			// Uses the same guarded ratio as playerhitrate; below 0.3 is D, and 1.0 or above, as
			// when every punch lands, is S.
			float hitrate = (float)this._playerhittargetcount / ((this._playerhitcount == 0) ? 1 : this._playerhitcount);
			if (hitrate < 0.3f)
			{
				return HitLevel.D;
			}
			if (hitrate >= 0.3 && hitrate < 0.5)
			{
				return HitLevel.C;
			}
			if (hitrate >= 0.5 && hitrate < 0.8)
			{
				return HitLevel.B;
			}
			if (hitrate >= 0.8 && hitrate < 1f)
			{
				return HitLevel.A;
			}
			return HitLevel.S;
		}
	}

	public HitLevel EnemyhitrateLevel
	{
		get
		{
			float hitrate = (float)this._enemyhittargetcount / ((this._enemyhitcount == 0) ? 1 : this._enemyhitcount);
			if (hitrate < 0.3f)
			{
				return HitLevel.D;
			}
			if (hitrate >= 0.3 && hitrate < 0.5)
			{
				return HitLevel.C;
			}
			if (hitrate >= 0.5 && hitrate < 0.8)
			{
				return HitLevel.B;
			}
			if (hitrate >= 0.8 && hitrate < 1f)
			{
				return HitLevel.A;
			}
			return HitLevel.S;
		}
	}

	public HitLevel playeravglevel
	{
		get
		{
			// Adds the three grades' numeric enum values, divides by 3 and buckets the mean at
			// 0.4, 1.4, 2.4 and 3.4; for example, values summing to 4 give 1.33, which is under
			// 1.4 and returns A.
			int playeravg = (int)this.PlayerhitrateLevel + (int)this.PlayercomboLevel + (int)this.PlayerDamageLevel;
			float t = playeravg / 3f;
			if (t < 0.4f)
			{
				return HitLevel.S;
			}
			if (t < 1.4f)
			{
				return HitLevel.A;
			}
			if (t < 2.4f)
			{
				return HitLevel.B;
			}
			if (t < 3.4f)
			{
				return HitLevel.C;
			}
			return HitLevel.D;
		}
	}

	public HitLevel enemyavglevel
	{
		get
		{
			int enemyavg = (int)this.EnemyhitrateLevel + (int)this.EnemycomboLevel + (int)this.EnemyDamageLevel;
			// Adding 0.6 and then truncating applies the same cut-offs as playeravglevel but
			// returns whichever enum value equals the result; a sum of 5 gives 1.67 + 0.6 = 2.27,
			// so value 2.
			return (HitLevel)(int)(enemyavg / 3f + 0.6f);
		}
	}

	
	public int _playerhitcount;

	
	public int _playerhittargetcount;

	
	public int _playercounterattackcounts;

	
	public int _playeravoidcount;

	
	public int _playerdamage;

	
	public int _playerhighestcombo;

	
	public int _enemyhitcount;

	
	public int _enemyhittargetcount;

	
	public int _enemycounterattackcounts;

	
	public int _enemyavoidcount;

	
	public int _enemydamage;

	
	public int _enemyhighestcombo;
}
