/*
 * Shows one of two texts per language on a TextMesh, chosen by activeOption and the player's
 * language, with %i replaced by a stored integer. Start finds the TextMesh on this object,
 * otherwise on a child, otherwise on a sibling. Update then rewrites the text every frame, so
 * changes to the language, to activeOption or through SetInt show on the next frame.
 */
using UnityEngine;

public class LocalisedOptionTextComponent : MonoBehaviour 
{

    /// <summary>
    /// Found once in Start, and Update assumes one was found.
    /// </summary>
    TextMesh    mTextMesh = null;
    int         mInt = 0;
    
    public string   englishText1    = "English1";
    public string   englishText2    = "English2";
    public string   frenchText1     = "French1";
    public string   frenchText2     = "French2";
    public string   italianText1    = "Italian1";
    public string   italianText2    = "Italian2";
    public string   germanText1     = "German1";
    public string   germanText2     = "German2";
    public string   spanishText1    = "Spanish1";
    public string   spanishText2    = "Spanish2";
    public string   portugueseText1 = "Portuguese1";
    public string   portugueseText2 = "Portuguese2";
    
    /// <summary>
    /// 1 picks the first text of each pair, and any other value picks the second.
    /// </summary>
    public int      activeOption    = 1;
    
    // Use this for initialization
    public void Start() 
    {
        mTextMesh = gameObject.GetComponent< TextMesh>();
        // if there is not a text mesh on this gameObj, look for a child one.
        if ( mTextMesh == null ) 
        {
            // The loop assigns on every child it checks, so mTextMesh stays null if no child has
            // one.
            foreach(Transform child in transform) 
            {
                mTextMesh = child.gameObject.GetComponent< TextMesh>();
                if ( mTextMesh ) 
                {
                    break;
                }
            }   
             
            // if we still haven't found one, look up a level.
            if ( mTextMesh == null )  
            {
                // Searches siblings through the parent and skips this object, which needs a parent
                // transform.
                foreach(Transform child in transform.parent) 
                {
                    if ( child.gameObject != this.gameObject ) 
                    {
                        mTextMesh = child.gameObject.GetComponent< TextMesh>();
                        if ( mTextMesh ) 
                        {
                            break;
                        }
                    }
                } 
            }       
                
        }
    }
    
    // Update is called once per frame
    public void Update() 
    {
        mTextMesh.text = GetText();
        // Only %i is substituted here, unlike LocalisedTextComponent, which also fills %s.
        mTextMesh.text = mTextMesh.text.Replace( "%i", mInt.ToString());
    }
    
    public string GetText() 
    {
        switch ( PlayerData.instance.GetLanguage())
        {
            case LocalisedTextComponent.eLanguage.English : return activeOption == 1 ? englishText1 : englishText2;
            case LocalisedTextComponent.eLanguage.French : return activeOption == 1 ? frenchText1  : frenchText2;
            case LocalisedTextComponent.eLanguage.Italian : return activeOption == 1 ? italianText1 : italianText2;
            case LocalisedTextComponent.eLanguage.German : return activeOption == 1 ? germanText1 : germanText2;
            case LocalisedTextComponent.eLanguage.Spanish : return activeOption == 1 ? spanishText1 : spanishText2;
            case LocalisedTextComponent.eLanguage.Portuguese : return activeOption == 1 ? portugueseText1 : portugueseText2;
            // Language values with no case show this marker text.
            default : return "NO_LANGUAGE_SET";
        }
    }
    
    public void SetInt( int inInt)
    {
        // Takes effect at the next Update.
        mInt = inInt;
    }
    
}
