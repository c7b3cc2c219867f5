/*
 * Drives one level button on the level selection map. showUI compares levelnum with the current
 * level to decide whether the button is locked. It then picks the battle-type sprite, and either
 * lights the earned stars or hides them and shows the lock icon. The click handler registered in
 * Start reads the lock state that showUI stored. When locked it plays a hint sound and opens the
 * level-lock message; otherwise it opens the start screen for this level.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 地图1:轰炸关卡,海1-废墟关卡,天1-沙漠关卡,陆1-城镇
/// 敌人类型,1-空军,2-陆军,3-海军
/// </summary>
public class level_item_ui : MonoBehaviour
{
    public int levelnum;//关卡编号
    public int battletype = 0;//1-空战关卡,2-陆战关卡,3-海战关卡
    public UIEventListener levelbtn;//点击事件
    public UISprite battleflag;
    public UISprite lockflag;
    public List<GameObject> starobj;//可以点亮的星星
    public List<UISprite> startrueflag;//可以点亮的星星图标

    bool islock;
    public bool runflag = false;//判断是否第一次运行



    public UILabel namelabel;

    void Start()
    {
        // Subscribed once in Start. The handler reads islock, which stays false until showUI runs,
        // so a click before then is treated as unlocked.
        levelbtn.onClick += OnClicklevelBtn;
    }


    /// <summary>
    /// 显示详情
    /// </summary>
    public void showUI(int num, int curlevel)
    {
        // A level is open when its number is not above curlevel, so level 5 with curlevel 5 is
        // unlocked.
        if (levelnum <= curlevel)
        {
            islock = false;
            // battletype values other than 1, 2 or 3 leave the sprite name unchanged.
            switch (battletype)
            {
                case 1:
                    battleflag.spriteName = "ZY_biaoZhiFeiJi";
                    break;
                case 2:
                    battleflag.spriteName = "ZY_biaoZhiJianZhu";
                    break;
                case 3:
                    battleflag.spriteName = "ZY_biaoZhiZhanJian";
                    break;
            }
            // num is the number of stars earned. With num 2 and three icons, the first two are
            // enabled and the third disabled; a num above the icon count lights them all.
            for (int i = 0; i < startrueflag.Count; i++)
            {
                if (i < num)
                {
                    startrueflag[i].enabled = true;
                }
                else
                {
                    startrueflag[i].enabled = false;
                }
            }
            // The star objects hidden by the locked path are shown again.
            for (int i = 0; i < starobj.Count; i++)
            {
                NGUITools.SetActive(starobj[i], true);
            }
            lockflag.enabled = false;
        }
        else
        {
            islock = true;
            // The locked path uses a separate sprite name for each battle type.
            switch (battletype)
            {
                case 1:
                    battleflag.spriteName = "ZY_biaoZhiFeiJiHui";
                    break;
                case 2:
                    battleflag.spriteName = "ZY_biaoZhiJianZhuHui";
                    break;
                case 3:
                    battleflag.spriteName = "ZY_biaoZhiZhanJianHui";
                    break;
            }
            // Locked levels hide their star objects entirely rather than just dimming the icons.
            for (int i = 0; i < starobj.Count; i++)
            {
                NGUITools.SetActive(starobj[i], false);
            }
            lockflag.enabled = true;
        }
    }



    /// <summary>
    /// 点击自己
    /// </summary>
    public void OnClicklevelBtn(GameObject btn)
    {
        
        if (islock)
        {
            MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
            //显示消息提示UI
            MenuUIController.instance.enable_hitinfoui(hitinfoid.levellock,null);
        }
        else
        {
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
            //1.显示关卡开始界面
            MenuUIController.instance.enable_startui(levelnum);
        }
    }

}
