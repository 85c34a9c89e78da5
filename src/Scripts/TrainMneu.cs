/*
 * Runs the training menu for three stats. A click starts a GameTimer training of that type when
 * none is running and none is awaiting collection. Update shows the running training's progress as
 * a fill and a percentage. Once GameTimer reports the training can be collected, the matching
 * label becomes the receive prompt. Clicking that type then collects it through
 * GameTimer.GetTraining, restores the label and shows the ReceiveTraining popup.
 */
using UnityEngine;
using UnityEngine.UI;
public class TrainMneu : MonoBehaviour
{
    public Image strengthFill;
    public Image staminaFill;
    public Image healthFill;
    public Text strengthText;
    public Text staminaText;
    public Text healthText;

    /// <summary>
    /// Local latch that makes the finished-training branch in Update run once per completion; it is
    /// cleared when the reward is collected.
    /// </summary>
    public bool cangettraing;
    public ReceiveTraining receivetraning;

    /// <summary>
    /// The defaults are non-English labels; Awake replaces them when English is active.
    /// </summary>
    public string receive_str = "完成训练";
    public string strengh_str = "力量训练";
    public string stamina_str = "耐力训练";
    public string health_str = "体力训练";

    void Awake()
    {
        cangettraing = false;
        strengthFill.transform.localScale = Vector3.zero;
        staminaFill.transform.localScale = Vector3.zero;
        healthFill.transform.localScale = Vector3.zero;
        if (SellerioKit.IFEnglish)
        {
            receive_str = "RECEIVE";
            strengh_str = "STRENGTH TRAINING";
            stamina_str = "STAMINA TRAINING";
            health_str = "HEALTH TRAINING";
        }
        strengthText.text = strengh_str;
        staminaText.text = stamina_str;
        healthText.text = health_str;
    }
    void Update()
    {
        if (GameTimer.training)
        {
            switch (GameTimer.type)
            {
                // Progress assumes 1800 units: fill = 1 - trainingtimer / 1800, so a trainingtimer
                // of 450 gives 0.75 and the label "75.0%".
                case TrainingType.Strength:strengthFill.transform.localScale = Vector3.one;strengthFill.fillAmount = 1 - GameTimer.trainingtimer/1800f; strengthText.text = string.Format("{0:N1}", strengthFill.fillAmount * 100) +"%";break;
                case TrainingType.Stamina:staminaFill.transform.localScale = Vector3.one;staminaFill.fillAmount = 1 - GameTimer.trainingtimer / 1800f;staminaText.text = string.Format("{0:N1}", staminaFill.fillAmount*100)+"%";break;
                case TrainingType.Health:healthFill.transform.localScale = Vector3.one;  healthFill.fillAmount = 1 - GameTimer.trainingtimer / 1800f;healthText.text = string.Format("{0:N1}", healthFill.fillAmount*100) + "%";break;
            }
        }
        else
        {
            // All fills are hidden, and only the finished type's label changes to receive_str.
            if (GameTimer.cangettraining&&!cangettraing)
            {
                cangettraing = true;
                strengthFill.transform.localScale = Vector3.zero;
                staminaFill.transform.localScale = Vector3.zero;
                healthFill.transform.localScale = Vector3.zero;
                switch (GameTimer.type)
                {
                    case TrainingType.Strength:strengthText.text = receive_str;break;
                    case TrainingType.Stamina:staminaText.text = receive_str;break;
                    case TrainingType.Health:healthText.text = receive_str;break;
                }
            }
        }
    }
    public void OnStrengthTrainingClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);

        // Collecting needs both the latch and a matching type. Clicking another stat while a
        // reward waits falls through to the else branch, where the !cangettraing check ignores it.
        if (cangettraing && GameTimer.type == TrainingType.Strength)
        {
            cangettraing = false;
            GameTimer.GetTraining();
            strengthText.text = strengh_str;
            receivetraning.Show(TrainingType.Strength);
        }
        else
        {
            if (GameTimer.training)
            {
                return;
            }

            // A new training starts only when none is running and no finished one is awaiting
            // collection.
            if (!cangettraing)
            {
                GameTimer.StartTraining(TrainingType.Strength);
            }
        }
    }

    public void OnStaminaTrainingClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);

        // Same collect-or-start flow as the strength button, for stamina.
        if (cangettraing && GameTimer.type == TrainingType.Stamina)
        {
            cangettraing = false;
            GameTimer.GetTraining();
            staminaText.text = stamina_str;
            receivetraning.Show(TrainingType.Stamina);
        }
        else
        {
            if (GameTimer.training)
            {
                return;
            }

            if (!cangettraing)
            {

                GameTimer.StartTraining(TrainingType.Stamina);
            }
        }
    }

    public void OnHealthTrainingClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // Same collect-or-start flow as the strength button, for health.
        if (cangettraing && GameTimer.type == TrainingType.Health)
        {
            cangettraing = false;
            GameTimer.GetTraining();
            healthText.text = health_str;
            receivetraning.Show(TrainingType.Health);
        }
        else
        {
            if (GameTimer.training)
            {
                return;
            }

            if (!cangettraing)
            {
                GameTimer.StartTraining(TrainingType.Health);
            }
        }
    }

}
