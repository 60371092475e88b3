/*
 * Shows the saved cash total every frame and reveals the reload button when the current weapon has
 * no ammo and no bullets left, if SJ allows the ad keyed by that string. Pressing the button
 * requests that ad; Success_BulletReload then adds 60 ammo and hides the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletShop : MonoBehaviour
{
    //武器ui相关
    public GameObject reloadButton;
    // UI
    public Text totalCashText;
    public Text totalCashTextAni;
    // Start is called before the first frame update
    void Start()
    {
        
        // Hidden until Update sees an empty weapon.
        reloadButton.SetActive(false);
       

    }

    // Update is called once per frame
    void Update()
    {
        //金币
        totalCashText.text = PlayerPrefs.GetInt("totalCash").ToString();
        
        

        //换弹按钮活性
        if (PlayerWeapons.instance.CurrentWeaponBehaviorComponent.ammo == 0 && PlayerWeapons.instance.CurrentWeaponBehaviorComponent.bulletsLeft == 0)
        {
            if (SJ.Instance.isShowADS("子弹用光"))
            {
                reloadButton.SetActive(true);
            }
        }
    }
   //激活换弹
    public void reloadThroughCashFun()
    {
        SJ.Instance.log("子弹用光");
        // Passes this object's name and the callback method's name, so Success_BulletReload can be
        // called by name.
        SJ.Instance.showADS(gameObject.name, "Success_BulletReload", "子弹用光");
    }

    public void Success_BulletReload(string msg)
    {
        PlayerWeapons.instance.CurrentWeaponBehaviorComponent.ammo = PlayerWeapons.instance.CurrentWeaponBehaviorComponent.ammo + 60;
        reloadButton.SetActive(false);
    }
}
