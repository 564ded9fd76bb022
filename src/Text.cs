/*
 * Supplies UI strings by key in Chinese or English. Awake fills one table per language with the
 * same nineteen keys. The indexer checks GameData.Setting_lang on every lookup to pick the table,
 * so a language change shows on the next read.
 */
using UnityEngine;
using System.Collections.Generic;

public class Text : MonoBehaviour
{
  private Dictionary<string,string> cht;
  private Dictionary<string,string> eng;
  public string this [string index]
  {
    get
    {
      // Only "eng" selects English; any other value, null included, falls back to Chinese, and a
      // key missing from the table throws KeyNotFoundException.
      if (GameData.Setting_lang == "eng")
      {
        return eng [index];
      }
      else
      {
        return cht [index];
      }
    }
  }

  void Awake ()
  {
    cht = new Dictionary<string,string> ();
    cht ["left"] = "左";
    cht ["right"] = "右";
    cht ["back"] = "返回";
    cht ["play_again"] = "再玩一次";
    cht ["play_time_count"] = "計時";
    cht ["play_step_count"] = "計步";
    cht ["records"] = "紀錄";
    cht ["setting"] = "設定";
    cht ["play"] = "玩";
    cht ["time_count"] = "計時";
    cht ["step_count"] = "計步";
    cht ["support_us"] = "支持我們及";
    cht ["remove_ads"] = "移除廣告";
    cht ["on"] = "開";
    cht ["off"] = "關";
    cht ["lang"] = "語言";
    cht ["sound"] = "聲音";
    // "thank" and "you" are two halves of one message, set on separate text lines of the
    // remove-ads button.
    cht ["thank"] = "感謝你";
    cht ["you"] = "的支持!";

    eng = new Dictionary<string,string> ();
    eng ["left"] = "L";
    eng ["right"] = "R";
    eng ["back"] = "Back";
    eng ["play_again"] = "Play Again";
    eng ["play_time_count"] = "Time Mode";
    eng ["play_step_count"] = "Step Mode";
    eng ["records"] = "Records";
    eng ["setting"] = "Settings";
    eng ["play"] = "Play";
    eng ["time_count"] = "Time Mode";
    eng ["step_count"] = "Step Mode";
    eng ["support_us"] = "Support Us";
    eng ["remove_ads"] = "Remove Ads";
    eng ["on"] = "On";
    eng ["off"] = "Off";
    eng ["lang"] = "Language";
    eng ["sound"] = "Sound";
    eng ["thank"] = "Thank";
    eng ["you"] = "You!";
  }

  // Use this for initialization
  void Start ()
  {

  }

  // Update is called once per frame
  void Update ()
  {

  }
}
