/*
 * Switches the analyze screen between its two modes when a mode button is clicked. It clears the
 * confirmed selection, records the chosen mode globally and has the analyze panel rebuild its
 * list. It then disables the clicked button's collider and re-enables every other button's, so the
 * active mode cannot be clicked again.
 */
using UnityEngine;
using Robot;

public class AnalyzeBtn : MonoBehaviour {
   public enum AnalyzeType
   {
       SpriteSoul = 0,
       GeneralSoul,
       /// <summary>
       /// Item shares the value 0 with SpriteSoul, so it lands in the SpriteSoul case and compares
       /// equal to it.
       /// </summary>
       Item = SpriteSoul,
   }

   public AnalyzeType mAnalyzeType;

   void OnClick()
   {
       GameGlobal.ConfirmAnalyzeItems.Clear();
       switch (mAnalyzeType)
       {
           case AnalyzeType.SpriteSoul:
           {
               GameGlobal.CurrAnalyzeType = AnalyzeType.SpriteSoul;
               GameObject.FindObjectOfType<UI_Analyze>().UpdateAnalyzeItem();
               break;
           }
           case AnalyzeType.GeneralSoul:
           {
               GameGlobal.CurrAnalyzeType = AnalyzeType.GeneralSoul;
               GameObject.FindObjectOfType<UI_Analyze>().UpdateAnalyzeItem(); 
               break;
           }
           
       }

       AnalyzeBtn[] mAnalyzeBtns = GameObject.FindObjectsOfType<AnalyzeBtn>();
       foreach (AnalyzeBtn obj in mAnalyzeBtns)
       { 
           if(obj.transform == this.transform)
           {
               this.transform.GetComponent<BoxCollider>().enabled = false;
           }
           else
           {
               obj.transform.GetComponent<BoxCollider>().enabled = true;
           }
       }
   }
}
