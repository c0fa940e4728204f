/*
 * Chooses among three rewarded-video providers (Vungle, AppLovin and Tapjoy), shows the chosen
 * one's ad and reports the outcome to a single stored completion action. A provider is enabled by
 * a nonzero priority read from Dravevia.ConfigHandler. ShowAVideoAd asks SetNextAdToPlay to pick a
 * provider, either by rotating round-robin or by rank, and nextAdToPlay carries the last pick
 * between calls so the rotation continues. A coroutine started in Start asks Tapjoy to fetch a
 * placement from time to time, and each completion handler repeats that check. Completed views
 * invoke the action set by SetVideoOnCompleteAction, while abandoned ones call
 * CrosswordGrid.comp.ExitedVideo.
 */
using System;
using System.Collections;
using UnityEngine;


public class VideoAdCascade : MonoBehaviour
{
    #region Properties
    /// <summary>
    /// Assigned in Awake; if several of these components exist, the last one to wake overwrites it.
    /// </summary>
    public static VideoAdCascade instance { get; private set; }
    /// <summary>
    /// Declaration order matters: the rotation code advances by casting to int and adding one, so
    /// AppLovin=1, Vungle=2 and Tapjoy=3 are the provider values, Start and End only bound the
    /// range, and reaching End wraps back to AppLovin.
    /// </summary>
    private enum AdProviderState
    {
        Start,
        AppLovin,
        Vungle,
        Tapjoy,
        End
    }
    /// <summary>
    /// Seconds to wait before the next availability check: 1 for the first check, then 30 after the
    /// coroutine resets it.
    /// </summary>
    float monitorTimeLength = 1.0f;
    /// <summary>
    /// Last provider chosen; rotation starts from the one after it, so it must hold a provider
    /// value before SetNextAdToPlay runs, which InitNextAdToPlay sets up in Start.
    /// </summary>
    private AdProviderState nextAdToPlay;

    #endregion Properties


    //------------------------------------------------------------
    #region Unity funtions

    void Awake()
    {
        instance = this;
    }

    void Start( )
    {
        monitorTimeLength = 1;
        StartCoroutine( MonitorAdAvailabilty() );

        // Vungle reports its result through this static event rather than through a callback
        // passed to ShowAd, so the handler is attached here and detached in OnDestroy to keep the
        // event from calling into a destroyed component.
        VGLSystem.onAdPlayed += VGLCompleteAction;
        
        // Starting at Vungle means round-robin first tries Tapjoy (Vungle plus one) and then wraps
        // to AppLovin.
        InitNextAdToPlay();
    }

    void OnDestroy( )
    {
        VGLSystem.onAdPlayed -= VGLCompleteAction;
    }

    #endregion Unity funtions


    //------------------------------------------------------------
    #region Public functions

    Action videoAdPlayed;
    /// <summary>
    /// Replaces any earlier action rather than adding to it, so only the latest caller is notified;
    /// null means a completed view triggers nothing.
    /// </summary>
    public void SetVideoOnCompleteAction( Action action )
    {
        videoAdPlayed = action;
    }

    /// <summary>
    /// Shows the a rewarded video ad
    /// </summary>
    public bool ShowAVideoAd(  )
    {
        // SetNextAdToPlay returns true only after leaving nextAdToPlay on an available provider,
        // so when this branch runs one of the switch cases always matches.
        if ( SetNextAdToPlay() )
        {
            switch ( nextAdToPlay )
            {
                case AdProviderState.Vungle:
                    VGLManager.system.ShowAd( VGL.AdType.Incentivised );
                    break;
                case AdProviderState.AppLovin:
                    // AppLovin and Tapjoy receive their completion handler with the show call;
                    // Vungle's result arrives through onAdPlayed instead.
                    Common.AL.Instance.ShowRewardedVideo( AppLovinCompleteAction );
                    break;
                case AdProviderState.Tapjoy:
                    TJManager.system.ShowPlacement( "Rewarded Video", TJCompleteAction );
                    break;
            }
            return true;
        }
        return false;
    }
        

    /// <summary>
    /// Used to determine if a rewarded video is available to be shown.
    /// </summary>
    /// <returns><c>true</c>, if a video ad is available, <c>false</c> otherwise.</returns>
    public bool IsAVideoAdAvailable( ) 
    {
        // A priority of 0 disables a provider in every check in this class; any other value,
        // including a negative one, leaves it enabled.
        int vungleAdRank = Dravevia.ConfigHandler.GetInt( "VungleRewardedAdsPriority" );
        int appLovinAdRank = Dravevia.ConfigHandler.GetInt( "AppLovinRewardedAdsPriority" );
        int tapjoyAdRank = Dravevia.ConfigHandler.GetInt( "TapjoyRewardedAdsPriority" );

        // Checks in a fixed order and stops at the first ready provider; ranks matter here only as
        // zero or nonzero, because SetNextAdToPlay decides which provider is shown.
        if ( VGLManager.system != null &&
             vungleAdRank != 0 && 
             VGLManager.system.IsAdAvailable())
        {
            return true;
        }

        if ( Common.AL.Instance != null &&
             appLovinAdRank != 0 && 
             Common.AL.Instance.IsRewardedVideoLoaded() )
        {
            return true;
        }
        if ( TJManager.system != null &&
             tapjoyAdRank != 0 && 
             TJManager.system.IsPlacementAvailable( "Rewarded Video" ) )
        {
            return true;
        }

        return false;
    }
    #endregion Public functions

    //------------------------------------------------------------
    #region Provider cascade switching code
    void InitNextAdToPlay()
    {
        nextAdToPlay = AdProviderState.Vungle;
    }

    void SaveNextAdToPlay()
    {
    }

    //checks to see if ad is avaiable and then request another if it is not.
    IEnumerator MonitorAdAvailabilty()
    {
        while(true)
        {
            // The first wait is 1 second, as set in Start, and every later wait is 30 seconds.
            yield return new WaitForSeconds( monitorTimeLength );

            CheckAdProviderStatus();

            monitorTimeLength = 30;
        }
    }
    void CheckAdProviderStatus()
    {
        // Only Tapjoy is asked to fetch here: a request goes out when its placement is enabled and
        // not ready and no request is already in flight, so repeated checks do not stack requests.
        int tapjoyAdRank = Dravevia.ConfigHandler.GetInt( "TapjoyRewardedAdsPriority" );
        if ( TJManager.system != null && 
             tapjoyAdRank != 0 && 
             TJManager.system.IsPlacementAvailable( "Rewarded Video" ) == false && 
             TJManager.system.isRequestingPlacement == false )
        {
            TJManager.system.RequestPlacement( "Rewarded Video", null );
        }
    }



    /// <summary>
    /// Sets the next ad to play.
    /// </summary>
    /// <returns><c>true</c>, if there is a video ad available, <c>false</c> otherwise.</returns>
    bool SetNextAdToPlay()
    {
        // Returns early so that neither selection branch runs when no enabled provider is ready.
        if ( !IsAVideoAdAvailable() )
        {
            return false;
        }

        int vungleAdRank = Dravevia.ConfigHandler.GetInt( "VungleRewardedAdsPriority" );
        int appLovinAdRank = Dravevia.ConfigHandler.GetInt( "AppLovinRewardedAdsPriority" );
        int tapjoyAdRank = Dravevia.ConfigHandler.GetInt( "TapjoyRewardedAdsPriority" );

        bool usePriorityCode = false;
        // Any rank above 1 switches to priority mode; when ranks are only 0 or 1 (for example 1,
        // 1, 0), the enabled providers take turns round-robin.
        if ( vungleAdRank > 1 || appLovinAdRank > 1 || tapjoyAdRank > 1 )
        {
            usePriorityCode = true;
        }

        if ( !usePriorityCode )
        {
            // Four steps from any provider visit all three, with End wrapping to AppLovin;
            // starting from Vungle the order is Tapjoy, AppLovin, Vungle, Tapjoy. The first
            // available provider stays in nextAdToPlay for the next rotation.
            for ( int i=0; i<4; i++ )
            {
                nextAdToPlay = (AdProviderState)((int)nextAdToPlay + 1);
                if ( nextAdToPlay == AdProviderState.End ) nextAdToPlay = AdProviderState.AppLovin;
                
                if ( IsAdAvailable( nextAdToPlay ) )
                {
                    return true;
                }
            }
        }
        else
        {
            bool boolFoundProvider = false;
            // Starts one above 3 so the first pass checks rank 3; higher numbers win, and a rank
            // above 3 is never matched in this branch.
            int currentRank = 4;

            while ( !boolFoundProvider )
            {
                currentRank--;

                // Reaching rank 0 means no ranked provider was ready, so the loop ends and the
                // method returns false.
                if ( currentRank > 0 )
                {
                    bool isVungleAtThisRankAndAvailable = false;
                    bool isAppLovinAtThisRankAndAvailable = false;
                    bool isTapjoyAtThisRankAndAvailable = false;

                    //check if we have an add at this priority
                    for ( int i=1; i<4; i++ )
                    {
                        if ( i==(int)AdProviderState.Vungle && vungleAdRank == currentRank )
                        {
                            if ( IsAdAvailable( AdProviderState.Vungle  ) )
                            {
                                isVungleAtThisRankAndAvailable = true;
                            }
                        }

                        if ( i==(int)AdProviderState.AppLovin && appLovinAdRank == currentRank )
                        {
                            if ( IsAdAvailable( AdProviderState.AppLovin  ) )
                            {
                                isAppLovinAtThisRankAndAvailable = true;
                            }
                        }

                        if ( i==(int)AdProviderState.Tapjoy && tapjoyAdRank == currentRank )
                        {
                            if ( IsAdAvailable( AdProviderState.Tapjoy  ) )
                            {
                                isTapjoyAtThisRankAndAvailable = true;
                            }
                        }
                    }

                    //pick the next available provider at this rank
                    AdProviderState savedState = nextAdToPlay;
                    // Ties at one rank rotate, because the search starts after the last pick; with
                    // Vungle and Tapjoy at rank 2 and Tapjoy picked last, AppLovin is skipped and
                    // Vungle is chosen. If none matches, the earlier pick is restored.
                    for ( int i=1; i<4; i++ )
                    {
                        nextAdToPlay = (AdProviderState)((int)nextAdToPlay + 1);
                        if ( nextAdToPlay == AdProviderState.End ) nextAdToPlay = AdProviderState.AppLovin;

                        if ( nextAdToPlay==AdProviderState.Vungle && isVungleAtThisRankAndAvailable )
                        {
                            return true;
                        }
                        if ( nextAdToPlay==AdProviderState.AppLovin && isAppLovinAtThisRankAndAvailable )
                        {
                            return true;
                        }
                        if ( nextAdToPlay==AdProviderState.Tapjoy && isTapjoyAtThisRankAndAvailable )
                        {
                            return true;
                        }
                    }
                    //put this back it is we did not find one
                    nextAdToPlay = savedState;
                }
                else
                {
                    boolFoundProvider = true;   //end
                }
            }
         }
        return false;
    }


    /// <summary>
    /// Applies the same readiness test as IsAVideoAdAvailable to one provider; Start and End match
    /// no case and give false.
    /// </summary>
    bool IsAdAvailable( AdProviderState adProvider )
    {
        bool adIsAvailable = false;

        int vungleAdRank = Dravevia.ConfigHandler.GetInt( "VungleRewardedAdsPriority" );
        int appLovinAdRank = Dravevia.ConfigHandler.GetInt( "AppLovinRewardedAdsPriority" );
        int tapjoyAdRank = Dravevia.ConfigHandler.GetInt( "TapjoyRewardedAdsPriority" );

        switch ( adProvider )
        {
            case AdProviderState.Vungle:
                if ( VGLManager.system != null &&
                     vungleAdRank != 0 && 
                     VGLManager.system.IsAdAvailable())
                {
                    adIsAvailable = true;
                }
                break;
            case AdProviderState.AppLovin:
                if ( Common.AL.Instance != null &&
                     appLovinAdRank != 0 && 
                     Common.AL.Instance.IsRewardedVideoLoaded() )
                {
                    adIsAvailable = true;
                }
                break;
            case AdProviderState.Tapjoy:
                if ( TJManager.system != null &&
                     tapjoyAdRank != 0 && 
                     TJManager.system.IsPlacementAvailable( "Rewarded Video" ) )
                {
                    adIsAvailable = true;
                }
                break;
        }
    
        
        return adIsAvailable;
    }
    #endregion Provider cascade switching code

    //------------------------------------------------------------
    #region Video Completed Actions

    private void VGLCompleteAction( int percentage )
    {
        // Only a full 100 percent view triggers the completion action; any lower value notifies
        // the grid instead.
        if ( percentage==100 )
        {
            if ( videoAdPlayed != null )
            {
                videoAdPlayed();
            }
        }
        else
        {
            CrosswordGrid.comp.ExitedVideo();
        }

        // Re-checks at once so an unready Tapjoy placement is requested now rather than on the
        // next 30-second tick.
        CheckAdProviderStatus();
        SaveNextAdToPlay();
    }

    private void AppLovinCompleteAction( bool wasCompleted )
    {
        // A false flag notifies the grid instead of triggering the completion action.
        if ( wasCompleted )
        {
            if ( videoAdPlayed != null )
            {
                videoAdPlayed();
            }
        }
        else
        {
            CrosswordGrid.comp.ExitedVideo();
        }

        // Same immediate Tapjoy re-check as in the Vungle handler.
        CheckAdProviderStatus();
        SaveNextAdToPlay();
    }

    private void TJCompleteAction( string result )
    {
        // Rewards only when the result equals the placement name. Any other string tells the grid
        // the player left the video.
        if ( result == "Rewarded Video" )
        {
            if ( videoAdPlayed != null )
            {
                videoAdPlayed();
            }
        }
        else
        {
            CrosswordGrid.comp.ExitedVideo();
        }

        // Re-requests the Tapjoy placement right after it is used, if it is not ready.
        CheckAdProviderStatus();
        SaveNextAdToPlay();
    }
    #endregion Video Completed Actions



}
