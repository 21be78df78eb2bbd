using UnityEngine;

[System.Serializable]
public class PageToPrefab {
    public string page;
    public GameObject prefab;
}

public class PageSelector : MonoBehaviour {

    public PageToPrefab[] pageList;

    void Awake () {
        //Go through page list and check if each page is setup correctly
        for( int i = 0; i < pageList.Length; i++ ) {
            // Only warns; unnamed entries stay in the list and can still match a lookup for an
            // empty name.
            if( string.IsNullOrEmpty( pageList[ i ].page )) {
                Debug.LogError( "Page Selector has a page with no name at index " + i, gameObject );
            }
        }
	}
	
    /// <summary>
    /// Retrieve spawnable page by name.
    /// </summary>
    public GameObject GetPagePrefab( string page ) {
        //Look for the specified page name
        foreach( PageToPrefab p in pageList ) {
            // Exact, case-sensitive comparison; the first matching entry wins.
            if( p.page == page ) {
                //Check if prefab is null first!
                if( p.prefab == null ) {
                    Debug.LogError( "PageSelector contains a missing prefab on: " + page, gameObject );
                    // Returns null on a missing prefab or an unknown name, so callers must check
                    // Contains first or handle null.
                    return null;
                }
                
                return p.prefab;
            }
        }

        //Page doesn't exist
        Debug.LogError( "PageSelector could not find: " + page, gameObject );
        return null;
    }

    public bool Contains( string page ) {
        foreach( PageToPrefab p in pageList ) {
            if( p.page == page ) {
                return true;
            }
        }

        return false;
    }
}
