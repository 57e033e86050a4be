using UnityEngine;
using System.Collections.Generic;

public class modifiers : MonoBehaviour {
    private static int itemCount; // a counter for increasing the chance for a modifier
    
    // when looping through all items and you get an item when the chance is small then
    // this values will be used to check if it will be a modifier
    private static int maxCoinR = 30; 
    private static int minCoinR = 10; 
    
    public static void randomModifier ( item Item ) {
        // Every sixteenth call rolls a modifier; the other calls can only place a queued coin.
        itemCount += 1;
        
        if (itemCount > 15) {
            modifierChance ( Item );
            return;
        }
        
        coinChance( Item );
    }
    
    private static void modifierChance( item Item ) {
        List<int> modifierChanceList = ReadWriteModifiers.getActiveModifierList();
        
        if ( modifierChanceList.Count > 0 ) {
            int ran = Random.Range ( 0, modifierChanceList.Count );
            // A zero entry in the list means no modifier is set, although the counter still
            // resets.
            if ( modifierChanceList[ran] > 0 ) {
                Item.setModifier ( modifierChanceList[ran] );
            }
        }
        
        itemCount = 0;
    }
    
    private static void coinChance ( item Item ) {
        // Each queued coin goes onto the next item that is not rolling a modifier.
        if ( UserManager.coinsToBeAdded > 0 ) {
            Item.setCoin ();
            UserManager.coinsToBeAdded -= 1;
        }
    }
    
    
    public static void checkModifier ( List<string> currList, int currModifier ) {
        switch ( currModifier ) {
        	case 1: bombModifier.modify( currList ); break;
        	case 2: timeModifier.modify( currList ); break;
        	case 3: rowModifier.modify( currList ); break;
        	case 4: colorModifier.modify( currList ); break;
        	case 5: bordersModifier.modify( currList ); break;
        }
    }
}
