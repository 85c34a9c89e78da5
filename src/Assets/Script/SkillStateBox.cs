/*
 * Shows two timed skill icons: StartSkill turns one on with a full 10-second timer, and Update
 * drains its fill from 1 to 0 and hides the icon when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillStateBox : MonoBehaviour {

    public GameObject skill1;
    public GameObject skill2;

    public Image skill1Fill;
    public Image skill2Fill;

    public float skill1timer;
    public float skill2timer;
	
	void Update () 
    {
        if (skill1timer>0)
        {
            skill1timer -= Time.deltaTime;
            skill1Fill.fillAmount = skill1timer / 10;
            if (skill1timer<=0)
            {
                skill1.SetActive(false);
            }
        }
        if (skill2timer > 0)
        {
            skill2timer -= Time.deltaTime;
            skill2Fill.fillAmount = skill2timer / 10;
            if (skill2timer <= 0)
            {
                skill2.SetActive(false);
            }
        }
	}
    public void StartSkill(int skillid)
    {
        // Only id 1001 (first icon) and id 1003 (second icon) have icons; other ids do nothing.
        // Calling again with the same id resets its timer to 10.
        switch(skillid)
        {
            case 1001:
                skill1.SetActive(true);
                skill1Fill.fillAmount = 1;
                skill1timer = 10;
                break;
            case 1003:
                skill2.SetActive(true);
                skill2Fill.fillAmount = 1;
                skill2timer = 10;
                break;
        }
    }
}
