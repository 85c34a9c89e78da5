/*
 * Picks and applies graphics quality. Awake copies the inspector material lists into static lists,
 * reads the saved choice, applies it and reloads game data. Each ChangeTo method sets a Unity
 * quality level, swaps the shaders of scene and role materials, and saves its choice code; static
 * callers depend on Awake having filled the static lists first. The button handlers apply a level,
 * show the shader names, reapply the shaders, reload data and hide the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QualitySelect:MonoBehaviour 
{
    public GameDataReader gamedatareader;
    public List<Material> materials;
    public List<Material> rolematerials;

    public static List<Material> static_materials;
    public static List<Material> static_rolematerials;

    public Text text;
    public static SelectQuality selectQuality;
    void Awake()
    {

        // The static lists let the static ChangeTo methods reach the materials assigned to this
        // instance; both lists hold the same Material objects, so a shader swap affects both.
        static_materials = new List<Material>();

        static_rolematerials = new List<Material>();

        for (int i = 0; i < this.materials.Count; i++)
        {
            static_materials.Add(this.materials[i]);
        }
        for (int i = 0; i < this.rolematerials.Count; i++)
        {
            static_rolematerials.Add(this.rolematerials[i]);
        }

        // Saved codes are 0 Middle, 1 High and 2 Low. A missing key reads 0, so the first run gets
        // Middle; any other code leaves selectQuality as it was.
        switch (PlayerPrefs.GetInt("selectQuality"))
        {
            case 0:
                selectQuality = SelectQuality.Middle;
                break;
            case 1:
                selectQuality = SelectQuality.High;
                break;
            case 2:
                selectQuality = SelectQuality.Low;
                break;
        }

        switch (selectQuality)
        {
            case SelectQuality.High:
                ChangeToHigh();
                break;
            case SelectQuality.Low:
                ChangeToLow();
                break;
            case SelectQuality.Middle:
                ChangeToMiddle();
                break;
        }

        //修改画质后重新加载数据
        gamedatareader.StartLoad();
        
       
        
    }
    public static void ChangeToLow()
    {
        selectQuality = SelectQuality.Low;
        // Low uses quality level 0 and mobile shaders for both groups; its saved code is 2.
        QualitySettings.SetQualityLevel(0);
        Shader shader = Shader.Find("Mobile/Diffuse");
        Shader shader2 = Shader.Find("Mobile/Bumped Diffuse");

        for (int i = 0; i < static_materials.Count; i++)
        {
            static_materials[i].shader = shader;
        }
        for (int i = 0; i < static_rolematerials.Count; i++)
        {
            static_rolematerials[i].shader = shader2;
        }
        PlayerPrefs.SetInt("selectQuality", 2);
    }
    public static void ChangeToMiddle()
    {
        selectQuality = SelectQuality.Middle;
        // Middle shares level 2 with High but keeps the mobile shader on scene materials and uses
        // Standard only on role materials; its saved code is 0.
        QualitySettings.SetQualityLevel(2);
        Shader shader = Shader.Find("Mobile/Diffuse");
        Shader shader2 = Shader.Find("Standard");

        for (int i = 0; i < static_materials.Count; i++)
        {
            static_materials[i].shader = shader;
        }
        for (int i = 0; i < static_rolematerials.Count; i++)
        {
            static_rolematerials[i].shader = shader2;
        }
        PlayerPrefs.SetInt("selectQuality", 0);
    }

    public static void ChangeToHigh()
    {
        selectQuality = SelectQuality.High;
        // High puts Standard on every material; its saved code is 1.
        QualitySettings.SetQualityLevel(2);
        Shader shader = Shader.Find("Standard");

        for (int i = 0; i < static_materials.Count; i++)
        {
            static_materials[i].shader = shader;
        }
        for (int i = 0; i < static_rolematerials.Count; i++)
        {
            static_rolematerials[i].shader = shader;
        }
        PlayerPrefs.SetInt("selectQuality", 1);
    }
    public void OnHighBtnClick()
    {
        ChangeToHigh();

        Shader shader = Shader.Find("Standard");
        this.text.text = shader.name;
        // Passes the same shader for both lists, matching what ChangeToHigh sets.
        this.ChangeShader(shader, shader);
    }

    public void OnLowBtnClick()
    {
        ChangeToLow();

        this.text.text = "点击低画质";
        Shader shader = Shader.Find("Mobile/Diffuse");
        Shader shader2 = Shader.Find("Mobile/Bumped Diffuse");

        this.text.text = shader.name + " " + shader2.name;
        this.ChangeShader(shader, shader2);
    }

    public void ChangeShader(Shader shader1,Shader shader2)
    {


        for (int i = 0; i < this.materials.Count; i++)
        {
            this.materials[i].shader = shader1;
        }
        for (int i = 0; i < this.rolematerials.Count; i++)
        {
            this.rolematerials[i].shader = shader2;
        }

        //修改画质后重新加载数据
        gamedatareader.StartLoad();
        // Scaling to zero hides the panel without deactivating it.
        gameObject.transform.localScale = Vector3.zero;

    }
}
