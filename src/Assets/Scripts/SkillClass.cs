/*
 * Plain data holder for one skill's settings, costs, cooldown, stat bonuses, shop price, owned
 * flag, description and icon sprite; it has no behaviour.
 */
using UnityEngine;

public class SkillClass
{
	
	public int id;

	
	public string name;

	
	public SkillType skilltype;

	
	public string animparameter;

	
	public int consumestamina;

	
	public int hitcount;

	
	public int cdtime;

	
	public float duration;

	
	public int addstrength;

	
	public int addstamina;

	
	public int addstun;

	
	public bool got;

	
	public int price;

	
	public string des;

	
	public Sprite Icon;
}
