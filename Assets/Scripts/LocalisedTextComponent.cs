/*
 * Shows one text per language on a TextMesh, with %i and %s filled from values set through SetInt
 * and SetString. Start looks for the TextMesh on this object and then on its children. Update
 * rewrites the text each frame, but only when a TextMesh was found. The eLanguage enum declared
 * here is the type that both this class and LocalisedOptionTextComponent compare
 * PlayerData.GetLanguage against.
 */
using UnityEngine;


public class LocalisedTextComponent : MonoBehaviour 
{
    /// <summary>
    /// Members take the values 0 to 5 in this order.
    /// </summary>
    public enum eLanguage
    {
        English,
        French,
        Italian,
        German,
        Spanish,
        Portuguese
    };
    
    private string  mString = "";
    TextMesh        mTextMesh = null;
    int             mInt = 0;
    
    public string   englishText     = "English";
    public string   frenchText      = "French";
    public string   italianText     = "Italian";
    public string   germanText      = "German";
    public string   spanishText     = "Spanish";
    public string   portugueseText  = "Portuguese";
    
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
        }
    }
    
    // Update is called once per frame
    public void Update() 
    {
        // Skipped when Start found no TextMesh.
        if ( mTextMesh )
        {
            mTextMesh.text = GetText();
        }
    }
    
    public string GetText() 
    {
        // Fallback shown when the language matches no case.
        string ret = "NO_LANGUAGE_SET";
        switch ( PlayerData.instance.GetLanguage())
        {
            case eLanguage.English  : ret = englishText;
                                    break;
            case eLanguage.French   : ret = frenchText;
                                    break;
            case eLanguage.Italian  : ret = italianText;
                                    break;
            case eLanguage.German   : ret = germanText;
                                    break;
            case eLanguage.Spanish  : ret = spanishText;
                                    break;
            case eLanguage.Portuguese  : ret = portugueseText;
                                    break;
        }
        // %i is replaced before %s, so an %i inside mString stays literal, e.g. "Zone %i: %s" with
        // 3 and "Ice" gives "Zone 3: Ice".
        ret = ret.Replace( "%i", mInt.ToString());
        ret = ret.Replace( "%s", mString);
        return ret;
    }
    
    public void SetInt( int inInt)
    {
        mInt = inInt;
    }
    
     
    public void SetString( string inString)
    {
        // Used from the next GetText call, normally on the next frame.
        mString = inString;
    }
   
}
