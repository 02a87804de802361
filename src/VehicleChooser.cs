/*
 * Runs the garage screen, with one spawned preview of the current vehicle and 14 vehicle indices
 * to cycle through. The select, purchase and share-to-unlock buttons and the price label are set
 * from the total XP, purchases and Facebook share flag stored in Level. Start loads the saved
 * vehicle, ChangeVehicle swaps the preview and sets the buttons again, and SelectVehicle saves the
 * index. FbSharedToUnlock and UpdateGUIPurchasedVehicle refresh the buttons after an unlock.
 * XpToUnlock returns 0 for an owned vehicle, so each state comes from comparing total XP with its
 * result.
 */
using UnityEngine;

public class VehicleChooser : MonoBehaviour
{
    public MainMenu mainMenu;
    
    public GameObject btn_select;
    public GameObject btn_purchase;
    public GameObject btn_share_unlock;   
    /// <summary>
    /// Index of the previewed vehicle, 0..13; MainMenu_Buttons also reads it to build the purchase
    /// product id.
    /// </summary>
    [HideInInspector] public int currVehicle;         
    public UILabel vehicle_price;
       
    private GameObject vehicle;   //spawned vehicle (instantiated)
    /// <summary>
    /// Length of the cycle; indices 12 and 13 show as coming soon.
    /// </summary>
    private int totVehicles = 14;
    public Transform vehicle_spawn_pos;
    
    void Start()
    {          
        currVehicle = Level.GetVehicle();        
        // The prefab path is "VehiclesGarage/locomotiva" plus the index, e.g. locomotiva3; the
        // as-cast gives null if the loaded asset is not a GameObject.
        vehicle = Instantiate(Resources.Load("VehiclesGarage/locomotiva" + currVehicle.ToString()), vehicle_spawn_pos.position, vehicle_spawn_pos.rotation) as GameObject; 
        
        //controls garage
        ChangeVehiclePrice();      
        FBCheck();
    }
    
    //spawns left or right next vehicle, updates the garage buttons
    public void ChangeVehicle(bool direction_right)
    {
        // The old preview is destroyed before the next one is spawned at the same point, so only
        // one preview is kept in this field.
        Destroy (vehicle);
        if (direction_right)
        {
           // Right wraps 13 to 0; left uses mod so 0 goes to 13.
           currVehicle = (currVehicle + 1) % totVehicles;    
        }
        else
        {
           currVehicle = mod(currVehicle - 1, totVehicles);
        }
        
        vehicle = Instantiate(Resources.Load("VehiclesGarage/locomotiva" + currVehicle.ToString()), vehicle_spawn_pos.position, vehicle_spawn_pos.rotation) as GameObject; 
        
        //controls garage
        if (currVehicle > 11)
        {
            btn_select.SetActive(false);
            btn_purchase.SetActive(false);
        }
        else if (Level.GetTotalXP() >= XpToUnlock(currVehicle)) 
        {
            btn_select.SetActive(true);
            btn_purchase.SetActive(false);
        } 
        else 
        {
            btn_select.SetActive(false);
            btn_purchase.SetActive(true);
        }     
        FBCheck();
        ChangeVehiclePrice();                  
    }    
    
    //selects the vehicle
    public void SelectVehicle()
    {
        // Saves the previewed index as the chosen vehicle.
        Level.SetVehicle (currVehicle);
    }
    
    private void FBCheck()
    {
        // Share-to-unlock is shown only for vehicle 1, only while the share flag is unset, and
        // only while total XP is below 5000.
        if (Level.GetFbShareUnlockVehicle() == 1)
        {
            btn_share_unlock.SetActive(false);
        } 
        else if (currVehicle == 1)
        {
            //checks if enough XP to unlock the vehicle
            if (Level.GetTotalXP() >= XpToUnlock(1))
            {
                btn_share_unlock.SetActive(false);
            }
            else
            {
               btn_share_unlock.SetActive(true);
            }
        } 
        else 
        {
            btn_share_unlock.SetActive(false);
        }
    }
    
    //on successfully sharing on facebook the vehicle
    public void FbSharedToUnlock()
    {
        btn_share_unlock.SetActive(false);
        // After the share flag is stored as 1, XpToUnlock(1) returns 0, so the label that follows
        // reads UNLOCKED.
        Level.SetFbShareUnlockVehicle(1);
        Level.SetPurchasedVehicle(1,1);
        ChangeVehiclePrice();
        btn_select.SetActive(true);
        btn_purchase.SetActive(false);
    }
   
    private void ChangeVehiclePrice()
    {
        // Same three-way split as the button states in ChangeVehicle.
        if (currVehicle > 11)
        {
            vehicle_price.text = "COMING SOON!";
            vehicle_price.color = new Color(0.4f,0.4f,0.99f);
        }
        else if (Level.GetTotalXP() >= XpToUnlock(currVehicle))
        {
            vehicle_price.text = "UNLOCKED";
            vehicle_price.color = Color.green;
        }
        else
        {
            // "#,###" adds thousands grouping in the current culture, e.g. 20000 shows as 20,000.
            vehicle_price.text = "UNLOCK AT\n" + XpToUnlock(currVehicle).ToString("#,###") + " XP";
            vehicle_price.color = Color.red;
        }
    }
    
    /// <summary>
    /// The purchase must already be stored in Level before this call, or the label still shows the
    /// XP price while the select button appears.
    /// </summary>
    public void UpdateGUIPurchasedVehicle()
    {    
        ChangeVehiclePrice();
        btn_select.SetActive(true);
        btn_purchase.SetActive(false);
    }
    
    private int XpToUnlock(int v)
    {
        int xp = 0;
        
        // Ownership is looked up for currVehicle; the argument only picks the switch case.
        if(Level.GetPurchasedVehicle(currVehicle) == 1)
        {
             xp = 0;
        }
        else
        {
            switch (v)
            {
                case  0   :  xp = 0;
                             break; 
                // Vehicle 1 costs 5000 XP until the share flag is set, then 0.
                case  1   :  if(Level.GetFbShareUnlockVehicle() == 0) xp = 5000;
                             else xp=0;
                             break;           
                // From index 2 each step adds 10000, e.g. index 5 costs 40000.
                case  2   :  xp = 10000;
                             break; 
                case  3   :  xp = 20000;
                             break; 
                case  4   :  xp = 30000;
                             break;   
                case  5   :  xp = 40000;
                             break;   
                case  6   :  xp = 50000;
                             break;   
                case  7   :  xp = 60000;
                             break;   
                case  8   :  xp = 70000;
                             break;   
                case  9   :  xp = 80000;
                             break; 
                case  10   :  xp = 90000;
                             break;
                case  11   :  xp = 100000;
                             break; 
                case  12   :  xp = 110000;
                             break; 
                case  13   :  xp = 120000;
                             break;
                case  14   :  xp = 130000;
                             break;
                case  15   :  xp = 140000;
                             break;        
                case  16   :  xp = 150000;
                             break;    
                case  17   :  xp = 160000;
                             break;    
               default     :  xp = 140000;
                             break;                                                                                             
             }  
        }             
        return xp;
    }

    /// <summary>
    /// Same wraparound as MapChooser.mod: mod(-1, 14) is 13.
    /// </summary>
    int mod(int x, int m) 
    {
            return (x%m + m)%m;
    }        
}
