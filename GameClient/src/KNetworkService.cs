using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using GameClient;
using ElnoRa;

public class KNetworkService : MonoBehaviour
{	
	private KDBUserInfo m_dbUserInfo;
	
	public static AndroidJavaClass adMobJavaClass = null;

	private static Dictionary<string, int> cc;

	void Awake() {
		PurchasedManager.instance.installHook();
		PurchasedManager.instance.Init();
	}

	void OnDestroy()
	{
		PurchasedManager.instance.removeHook();
	}

	// Used for initialization
	void Start()
	{
		m_dbUserInfo = KGameManager.Get().m_dbUserInfo;

		// The ad bridge is created once per process and only on Android. On other platforms it
		// stays null and the ad methods do nothing. Ads are hidden right after setup.
		if( Application.platform == RuntimePlatform.Android && adMobJavaClass == null )
		{
			adMobJavaClass = new AndroidJavaClass( "com.elnora.admobgame.AdmobGameActivity" );

			adMobJavaClass.CallStatic( "setupAds" );
			adMobJavaClass.CallStatic( "hideAD" );
		}
	}

	public void SetPosition( float x, float y )
	{
		if( adMobJavaClass != null )
		{
			object[]	setPosParam = new object[ 2 ];

			setPosParam[ 0 ] = x;
			setPosParam[ 1 ] = y;
			adMobJavaClass.CallStatic( "setPos", setPosParam );
		}
	}
	
	public void ShowAD()
	{
		if( adMobJavaClass != null )
		{
			adMobJavaClass.CallStatic( "showAD" );
		}
	}
	
	public void HideAD()
	{
		if( adMobJavaClass != null )
		{
			adMobJavaClass.CallStatic( "hideAD" );
		}
	}

	// Update is called once per frame
	void Update()
	{
		MessageObject[] messageArray = MessageMgr.getInstace().GetAllMessage();

		// Every queued message is handled on the main thread in arrival order, once per frame.
		if( messageArray != null )
		{
			foreach( MessageObject curMessageObj in messageArray )
			{
				Utility.DealMessage( curMessageObj );
			}
			messageArray = null;
		}
	}
			
	// MasterServer Interface
	public void RequestHostList()
	{
		GameClient.MasterServer.RequestHostList();
	}
	
	public GameClient.HostData[] PollHostList()
	{
		return GameClient.MasterServer.PollHostList();
	}
	// Network Interface
	public void CreateServer()
	{
		GameClient.Network.InitializeServer();
	}

	public void ConnectHostData(GameClient.HostData _hd)
	{
		GameClient.Network.Connect(_hd.guid);
	}

	public void Disconnect()
	{
		// The host is unregistered before the connection is dropped.
		GameClient.MasterServer.UnregisterHost();
		GameClient.Network.Disconnect();
	}	

	void OnApplicationQuit()
	{ 
		GameClient.Network.Disconnect();
		// The pause gives the disconnect time to go out before NetworkHelper.Close shuts the
		// socket layer.
		System.Threading.Thread.Sleep(500); 
		NetworkHelper.Close();//for windows exit
	}
	
	// Login Interface
	public void OnRequireNewVersion()
	{
		Debug.Log("KNetworkService--------------------OnRequireNewVersion");
		KMsg msgDone = new KMsg("OnRequireNewVersion");
		msgDone.Emit(-1, true);
	}
    
	    
    public void OnLoginSucceed( ElnoRa.DBResponseMessage _responseMsg )
    {
		if ( _responseMsg.userinfo.isfree == true )
		{
			m_dbUserInfo.m_freeLotteryFlag = 1;
		} else {
			m_dbUserInfo.m_freeLotteryFlag = 0;
		}
		m_dbUserInfo.m_tutorialState = _responseMsg.userinfo.newstatus;
		m_dbUserInfo.m_userID = NetworkHelper.myguid;
		m_dbUserInfo.m_newMailNum = _responseMsg.userinfo.messagenum;

		// Only "Y" or "N" change m_isLongWait. Any other value leaves the previous setting in
		// place.
		if ( _responseMsg.bakstr == "Y" )
		{
			m_dbUserInfo.m_isLongWait = true;
		} else if ( _responseMsg.bakstr == "N" ) {
			m_dbUserInfo.m_isLongWait = false;
		}

		m_dbUserInfo.SetLeaderboardTimer( _responseMsg.userinfo.lasttime );
		if ( _responseMsg.userinfo.username == string.Empty )
		{
			string timerStr = _responseMsg.userinfo.registertimer;
			timerStr = timerStr.Replace( "-", string.Empty );
			timerStr = timerStr.Replace( " ", string.Empty );
			timerStr = timerStr.Replace( ":", string.Empty );
			// The compact register time is read from character 8 for 6 characters, so the guest
			// name depends on that fixed layout. Example: "2013-05-07 14:22:31" becomes
			// "20130507142231", and characters 8 to 13 give "142231", so the name is
			// "Guest142231". If the stripped string is shorter than 14 characters, Substring
			// throws and the rest of login setup never runs.
			timerStr = timerStr.Substring( 8, 6 );
			m_dbUserInfo.m_userName = "Guest" + timerStr;
			m_dbUserInfo.SetHasNameState( false );
		} else {
			m_dbUserInfo.m_userName = _responseMsg.userinfo.username;
			m_dbUserInfo.SetHasNameState( true );
		}

		// The name is stored URL-escaped, so whatever reads "LastLoginName" back has to unescape
		// it.
		PlayerPrefs.SetString( "LastLoginName", WWW.EscapeURL( m_dbUserInfo.m_userName ) );
		m_dbUserInfo.m_buyRatio = _responseMsg.buyratio;

		m_dbUserInfo.m_aiCnt = _responseMsg.ainums;
		m_dbUserInfo.m_maxPlayer = _responseMsg.maxplayers;
		m_dbUserInfo.m_waitingTime = _responseMsg.waitingtime;

		m_dbUserInfo.m_rank = _responseMsg.experiencename;
		m_dbUserInfo.m_exp = _responseMsg.userinfo.experience;
		m_dbUserInfo.m_victoryCnt = _responseMsg.userinfo.power;
		m_dbUserInfo.m_defeatCnt = _responseMsg.userinfo.slots;
		m_dbUserInfo.m_gold = _responseMsg.userinfo.coins;
		m_dbUserInfo.m_ore = _responseMsg.userinfo.oreprice;
		m_dbUserInfo.m_power = _responseMsg.userinfo.energyvalue;

		m_dbUserInfo.m_freeSpNum = _responseMsg.userinfo.singlenums;
		m_dbUserInfo.m_spCardNum = _responseMsg.userinfo.buynums;
		m_dbUserInfo.m_exp2Num = _responseMsg.userinfo.doublenum;
		if ( _responseMsg.userinfo.isonline == "N" )
		{
			m_dbUserInfo.m_headIconIdx = 1;
		} else {
			// Head icon index 1 is used when the server sends "N". Any other value must be an
			// integer string, or int.Parse throws.
			m_dbUserInfo.m_headIconIdx = int.Parse( _responseMsg.userinfo.isonline );
		}

		#region building template init
		// Building templates must be loaded before the grade tree loop, which looks each tree up
		// by template name.
		foreach ( ElnoRa.DBBuildingBase bbase in _responseMsg.buildingbase ) 
		{			
			KDBBuildingTemplate bTempl = new KDBBuildingTemplate();
			bTempl.m_buildingTemplateID = bbase.buildingid;
			bTempl.m_buildingName = bbase.buildingname;
			switch ( bbase.buildingtype )
			{
				case 0:
					bTempl.m_eBuildingType = KDBBuildingTemplate.EBuildingType.eCoreType;
					break;
				case 1:
					bTempl.m_eBuildingType = KDBBuildingTemplate.EBuildingType.eResourceType;
					break;
				case 2:
					bTempl.m_eBuildingType = KDBBuildingTemplate.EBuildingType.eResearchType;
					break; 
				case 3:
					bTempl.m_eBuildingType = KDBBuildingTemplate.EBuildingType.eProductionType;
					break; 
			}
			bTempl.m_startLevelIdx = bbase.initlevel;
			bTempl.m_totalLevels = bbase.totlelevels;
			// Dictionary.Add throws on a duplicate key. Templates are keyed by name, so a second
			// login on the same m_dbUserInfo, or two templates with the same name, throws unless
			// the maps were cleared first. The same applies to the tech, rank and ammo maps below.
			m_dbUserInfo.m_mapBuildingTemplate.Add( bTempl.m_buildingName, bTempl );		

		} // end of foreach ( ElnoRa.DBBuildingBase bbase in _responseMsg.buildingbase ) 
		#endregion
		
		#region grade tree init
		foreach ( ElnoRa.DBGradeTree gTree in _responseMsg.gradetreelist ) 
		{
			// Every grade tree entry must name a building template loaded above. An unknown
			// treename throws KeyNotFoundException, and a repeated level index in one template
			// throws on Add.
			KDBBuildingTemplate bTempl = m_dbUserInfo.m_mapBuildingTemplate[ gTree.treename ];
			KDBLevel level = new KDBLevel();
			level.m_levelID = gTree.treeid;
			level.m_nextLevelID = gTree.parentid;
			level.m_levelIdx = gTree.levels;
			level.m_efficiency = gTree.efficiency;
			level.m_costOre = gTree.mineral;
			level.m_costPower = gTree.power;
			level.m_costTime = gTree.costtime;
			level.m_productTime = gTree.experience;
			bTempl.m_mapLevel.Add( level.m_levelIdx, level );
		} // end of foreach ( ElnoRa.DBGradeTree gTree in _responseMsg.gradetreelist ) 
		#endregion

		#region skill init
		foreach ( ElnoRa.DBSkillInfo skill in _responseMsg.skillinfo )
		{
			KDBTechnology tech = new KDBTechnology();
			tech.m_techID = skill.skillid;
			tech.m_techTypeID = skill.skilltypeid;
			tech.m_techName = skill.skillname;
			tech.m_requireLevel = skill.studylevel;
			tech.m_costOre = skill.mineral;
			tech.m_costPower = skill.power;
			tech.m_costTime = skill.costtime;
			
			if ( skill.slotcode == 1 ) 
			{
				tech.m_eResearchState = KDBTechnology.EResearchState.eAlreadyResearch;
			} // end of if ( skill.slotcode == 1 ) 

			// Percent bonuses are scaled by m_percentScaleCoef. The mount fields below are copied
			// unscaled.
			tech.m_bonusArmor = skill.armoradd * m_dbUserInfo.m_percentScaleCoef;
			tech.m_bonusSpeed = skill.motility * m_dbUserInfo.m_percentScaleCoef;
			tech.m_bonusReloadSpeed = skill.critcoefficientadd * m_dbUserInfo.m_percentScaleCoef;
			tech.m_bonusHitRate = skill.hitrateadd * m_dbUserInfo.m_percentScaleCoef;
			tech.m_bonusDetectRange = skill.armadd * m_dbUserInfo.m_percentScaleCoef;
			tech.m_mountLaserSightCpt = skill.supplyadd;
			tech.m_mountLaserInterceptor = skill.dodgerateadd;
			tech.m_mountPlasmaStealthCpt = skill.productadd;
			// The unit list is split on '|'. An empty unit string gives an array with one empty
			// entry, and a null string throws.
			tech.m_applicableUnitList = skill.unit.Split( new char[]{ '|' } );
			m_dbUserInfo.m_mapTech.Add( tech.m_techName, tech );	
			m_dbUserInfo.m_mapTechID.Add( tech.m_techID, tech );			
		} // end of foreach ( ElnoRa.DBSkillInfo skill in _responseMsg.skillinfo ) 
		#endregion
		
		#region rank init
		int iii = 1;
		foreach ( ElnoRa.DBExperience exp in _responseMsg.experiencelist ) 
		{
			KDBRank rank = new KDBRank();
			rank.m_rankID = exp.experienceid;
			rank.m_rankLevel = exp.levels;
			rank.m_nextRankID = exp.nextid;
			rank.m_rankName = exp.treename;
			rank.m_availableSlotNum = exp.slotnum;
			// Rank slots are filled only while slotnum rises by exactly one, starting at 1. This
			// relies on experiencelist arriving in slot order. A gap in slotnum stops all later
			// slots from being filled, and a repeated slotnum fills its slot only once.
			if ( iii == exp.slotnum )
			{
				m_dbUserInfo.m_rankSlot[ iii - 1 ] = rank.m_rankName;
				++iii;
			}
			rank.m_requireExp = exp.experiencevalue;
			rank.m_bonusHitRate = exp.hitrateadd * m_dbUserInfo.m_percentScaleCoef;
			rank.m_bonusReloadSpeed = exp.critcoefficientadd * m_dbUserInfo.m_percentScaleCoef;
			rank.m_bonusDetectRange = exp.armadd * m_dbUserInfo.m_percentScaleCoef;
			rank.m_bonusRepairSpd = exp.repairadd * m_dbUserInfo.m_percentScaleCoef;
			rank.m_bonusOre = exp.oreadd;
			m_dbUserInfo.m_mapRank.Add( rank.m_rankName, rank );
			m_dbUserInfo.m_mapRankLevel.Add( rank.m_rankLevel, rank );
		} // end of foreach ( ElnoRa.DBExperience exp in _responseMsg.experiencelist ) 
		#endregion		
				
		#region equipment init
		foreach ( ElnoRa.DBUserEquipmentInfo dbUserEqInfo in _responseMsg.equipmentinfo )
		{
			KDBAmmo ammo = new KDBAmmo();
			ammo.m_ammoID = dbUserEqInfo.ammocode;
			ammo.m_ammoTypeID = dbUserEqInfo.ammotypecode;
			ammo.m_ammoName = dbUserEqInfo.ammoname;
			ammo.m_damage = dbUserEqInfo.killvalue;
			ammo.m_velSpd = dbUserEqInfo.flyspeed;
			ammo.m_rotSpd = dbUserEqInfo.productspeed;
			ammo.m_costOre = dbUserEqInfo.mineral;
			ammo.m_costPower = dbUserEqInfo.power;
			ammo.m_costTime = dbUserEqInfo.costtime;
			ammo.m_quantity = dbUserEqInfo.ammonum;
			ammo.m_productRatio = dbUserEqInfo.reach;
			m_dbUserInfo.m_mapAmmo.Add( ammo.m_ammoName, ammo );
			m_dbUserInfo.m_mapAmmoID.Add( ammo.m_ammoID, ammo );
		} // end of foreach ( ElnoRa.DBUserEquipmentInfo dbUserEqInfo in _responseMsg.equipmentinfo ) 
		#endregion
		
		#region all building init
		// InitUserInfo must run before the all-building and user-unit loops, because both look
		// units up with GetUnitByID.
		m_dbUserInfo.InitUserInfo(); // initialize the data related with unit,slot,armor
		
		for ( int i = 0; i != _responseMsg.allbuilding.Count; ++i )
		{			
			string strUnitCode = _responseMsg.allbuilding[ i ].buildingid;
			KDBUnit unit = m_dbUserInfo.GetUnitByID( strUnitCode );
			// The slot index is the building level minus 7, so level 7 marks slot 0 and level 9
			// marks slot 2. A level below 7, or past the end of m_paySlot, throws. GetUnitByID is
			// not null-checked here, unlike the user unit loop below.
			int idx = _responseMsg.allbuilding[ i ].levels - 6 - 1;
			unit.m_paySlot[ idx ] = 1;
		} // end of for ( int i = 0; i != _responseMsg.allbuilding.Count; ++i ) 
		#endregion
		
		#region user unit
		foreach ( ElnoRa.DBUserUnit dbUserUnit in _responseMsg.userunit )
		{			
			string strUnitCode = dbUserUnit.unitcode;
			KDBUnit unit = m_dbUserInfo.GetUnitByID( strUnitCode );

			if ( unit == null )
			{
				continue;
			}
			
			// "Y" unlocks a unit forever. "T" unlocks it for unitnum seconds, with the timer
			// restarted at 0. Any other value leaves the lock type set by InitUserInfo.
			if ( dbUserUnit.isactive == "Y" ) 
			{
				unit.m_eLockType = KDBUnit.ELockType.eUnlockForever;
			} // end of if ( dbUserUnit.isactive == "Y" ) 
			
			if ( dbUserUnit.isactive == "T" ) 
			{
				unit.m_eLockType = KDBUnit.ELockType.eUnlockByTime;
				unit.m_unlockTimer.m_fInterval = dbUserUnit.unitnum;
				unit.m_unlockTimer.m_fElps = 0;
			} // end of if ( dbUserUnit.isactive == "T" ) 
		} // end of foreach ( ElnoRa.DBUserUnit dbUserUnit in _responseMsg.userunit ) 
		#endregion
		// new user monetary firstly
		m_dbUserInfo.TryAddGuidInfo();
        m_dbUserInfo.ReadUserInfo();

        //clothing info
        foreach ( ElnoRa.DBSkillInfo skill in _responseMsg.clothinginfo )
		{
			KDBUnit unit = m_dbUserInfo.GetUnitByID( skill.weaponid );
			// slotcode indexes m_slots directly, and the unit lookup is not null-checked.
			unit.m_slots[ skill.slotcode ] = m_dbUserInfo.GetTechnology( skill.skillname );
		}

		m_dbUserInfo.m_waitApproveNum = _responseMsg.userinfo.waitingnum;
		m_dbUserInfo.m_unReadChatNum = _responseMsg.userinfo.unreadnum;
		for ( int i = 0; i != _responseMsg.friendlist.Count; ++i )
		{
			ElnoRa.DBUserFriends friend = _responseMsg.friendlist[ i ];
			KDBPerson dbPerson = new KDBPerson();
			dbPerson.m_id = friend.friendid;
			dbPerson.m_name = friend.friendname;
			if ( friend.friendimg == "N" )
			{
				dbPerson.m_headIconIdx = 1;
			} else {
				dbPerson.m_headIconIdx = int.Parse( friend.friendimg );
			}
			dbPerson.m_rank = friend.treename;
			if ( friend.msgtype == 1 )
			{
				dbPerson.IsOnline = true;
			} else {
				dbPerson.IsOnline = false;;
			}
			m_dbUserInfo.RegisterFriend( dbPerson );
		} // end of for ( int i = 0; i != _responseMsg.friendlist.Count; ++i )

		// The mail hint counts unread mail already held plus the new mail count from the server.
		// The person chat hint counts unread chats plus pending friend requests.
		KGameManager.Get().m_entryState.m_mailNumHint.ShowMsgHint( m_dbUserInfo.GetUnReadMailNum() + m_dbUserInfo.m_newMailNum );
		KGameManager.Get().m_entryState.m_worldChatNumHint.ShowMsgHint( 0 );
		KGameManager.Get().m_entryState.m_personChatNumHint.ShowMsgHint( m_dbUserInfo.m_unReadChatNum + m_dbUserInfo.m_waitApproveNum );

  		// The login event is emitted last, so listeners see a fully populated m_dbUserInfo.
  		KMsg1 msgDone = new KMsg1("OnLoginSucceed", _responseMsg);
		msgDone.Emit(-1, true);
    }
    
    public void OnServerBusy()
    {
		Debug.Log("KNetworkService--------------------OnServerBusy");
		KMsg msgDone = new KMsg("OnServerBusy");
		msgDone.Emit(-1, true); 	    	
    }
    
    public void OnLoginFailed()
    {
		Debug.Log("KNetworkService--------------------OnLoginFailed");
		KMsg msgDone = new KMsg("OnLoginFailed");
		msgDone.Emit(-1, true); 	    	
    }
	
	public void OnRequestBuildingBaseInvoke( List<ElnoRa.DBBuildingBase> _bbList, bool _isOK )
	{
		Debug.Log("KNetworkService--------------------OnRequestBuildingBaseInvoke:  " + _isOK);
		
		if ( _isOK ) 
		{
			foreach ( ElnoRa.DBBuildingBase b in _bbList )
			{			
				KDBBuildingTemplate bTempl = new KDBBuildingTemplate();
				bTempl.m_buildingTemplateID = b.buildingid;
				bTempl.m_buildingName = b.buildingname;
				switch ( b.buildingtype )
				{
					case 0:
						bTempl.m_eBuildingType = KDBBuildingTemplate.EBuildingType.eCoreType;
						break;
					case 1:
						bTempl.m_eBuildingType = KDBBuildingTemplate.EBuildingType.eResourceType;
						break;
					case 2:
						bTempl.m_eBuildingType = KDBBuildingTemplate.EBuildingType.eResearchType;
						break; 
					case 3:
						bTempl.m_eBuildingType = KDBBuildingTemplate.EBuildingType.eProductionType;
						break; 
				}
				bTempl.m_startLevelIdx = b.initlevel;
				bTempl.m_totalLevels = b.totlelevels;
				
				KDBLevel level = new KDBLevel();
				level.m_levelID = b.treeid;
				level.m_levelIdx = bTempl.m_startLevelIdx; 
				level.m_efficiency = b.productivity;
				level.m_costOre = b.mineral;
				level.m_costPower = b.power;
				level.m_costTime = b.costtime;
				level.m_productTime = b.producttime; 
				// Only the starting level is known from this reply, so each template gets a single
				// level entry keyed by m_startLevelIdx.
				bTempl.m_mapLevel.Add( bTempl.m_startLevelIdx, level );
				
				m_dbUserInfo.m_mapBuildingTemplate.Add( bTempl.m_buildingName, bTempl );
			} 
		} else {
			KGameManager.Get().m_hintService.ShowError( "OnRequestBuildingBaseInvoke() - error" );
		}
	}
	
	public void OnRequestBuildingAllInvoke( List<ElnoRa.DBAllBuilding> _abs, bool _isOK )
	{
		Debug.Log("KNetworkService--------------------OnRequestBuildingAllInvoke: " + _isOK);
		// The list is cleared even when the request failed, so a failure leaves no buildings.
		m_dbUserInfo.m_buildingList.Clear();
		
		if ( _isOK ) 
		{
			foreach ( ElnoRa.DBAllBuilding a in _abs )
			{
				KDBBuilding building = m_dbUserInfo.CreateDBBuilding( a.buildingname );
				building.m_userID = a.userid;
				building.m_buildingID = a.kid;
				building.m_dbBuildingTpl = m_dbUserInfo.m_mapBuildingTemplate[ a.buildingname ];
				building.m_pos.x = a.mapx;
				building.m_pos.y = a.mapy;
				building.m_pos.z = a.mapz;
				building.m_angleY = a.mapangle;
				building.m_totalPower = a.powerall;
	 			building.m_productID = a.productid;
				building.m_remainingTime = a.seconds;
				building.m_costTime = a.totletime;
				
				building.m_curLevelIdx = a.levels;
				KDBLevel level = null;
				// If the template does not yet have the building's current level, it is built from
				// this reply and cached on the shared template. Later buildings at the same level
				// then reuse it.
				if ( !building.m_dbBuildingTpl.m_mapLevel.TryGetValue( building.m_curLevelIdx, out level ) )
				{
					level = new KDBLevel();
					level.m_levelIdx = building.m_curLevelIdx;
					level.m_levelID = a.treeid;
					level.m_efficiency = a.protect;
					level.m_costOre = a.oreadd;
					level.m_costPower = a.poweradd;
					level.m_costTime = a.costtime;
					level.m_productTime = a.producttime;
					building.m_dbBuildingTpl.m_mapLevel.Add( level.m_levelIdx, level );
				}

				switch ( a.status )
				{
					case "I":
						building.m_eState = KDBBuilding.EState.eIdle;
						break;
						
					case "C":
						building.m_eState = KDBBuilding.EState.eUnderConstruction;
						// Elapsed time is the total minus the remaining time. Example: totletime
						// 600 with 150 seconds left gives an elapsed time of 450 out of 600.
						building.m_constructionTimer.m_fElps = building.m_costTime - building.m_remainingTime;
						building.m_constructionTimer.m_fInterval = building.m_costTime; 
						// The wall timer is set to its full interval, so for a building under
						// construction it counts as already complete.
						building.m_establishWallTimer.m_fElps = building.m_establishWallTimer.m_fInterval;
						break;
						
					case "U":
						building.m_eState = KDBBuilding.EState.eUpGrading;
						building.m_upgradeTimer.m_fElps = building.m_costTime - building.m_remainingTime;
						building.m_upgradeTimer.m_fInterval = building.m_costTime; 
						break;
						
					case "O":
						building.m_eState = KDBBuilding.EState.eProducingOre;
						building.m_produceOreTimer.m_fInterval = building.m_costTime;
						building.m_produceOreTimer.m_fElps = building.m_costTime - building.m_remainingTime;
						break;
						
					case "P":
						building.m_eState = KDBBuilding.EState.eProducingPower;
						building.m_producePowerTimer.m_fInterval = building.m_costTime;
						building.m_producePowerTimer.m_fElps = building.m_costTime - building.m_remainingTime;
						break;
						
					case "A":
						building.m_eState = KDBBuilding.EState.eProducingAmmo;
						building.m_curDBAmmo = m_dbUserInfo.GetAmmoByID( building.m_productID );
						building.m_produceAmmoTimer.m_fInterval = building.m_costTime;
						building.m_produceAmmoTimer.m_fElps = building.m_costTime - building.m_remainingTime;
						break;
						
					case "S":
						building.m_eState = KDBBuilding.EState.eResearching;
						building.m_curDBTech = m_dbUserInfo.GetTechnologyByID( building.m_productID );
						// Marking the tech as researching changes the shared technology object. A
						// null lookup for productid throws here.
						building.m_curDBTech.m_eResearchState = KDBTechnology.EResearchState.eResearching;
						building.m_researchTimer.m_fInterval = building.m_costTime;
						building.m_researchTimer.m_fElps = building.m_costTime - building.m_remainingTime;
						break;
				}
				if ( building.m_dbBuildingTpl.m_buildingName == "HQ" )
				{
					m_dbUserInfo.m_dbHQBuilding = building;
				}

				m_dbUserInfo.m_buildingList.Add( building );
			}
			KGameManager.Get().m_hintService.ShowBusy( false, KLocalizeManager.EMsgID.eInvalidID );
		} else {
			KGameManager.Get().m_hintService.ShowBusy( false, KLocalizeManager.EMsgID.eInvalidID );
			KGameManager.Get().m_hintService.ShowError( "OnRequestBuildingAllInvoke() - error" );
		}
	}
		
		
	public void OnRequestPutBuildingInfoInvoke( ElnoRa.DBBuildingCore _bc, bool _isOK )
	{
		Debug.Log("KNetworkService--------------------OnRequestPutBuildingInfoInvoke:   " + _isOK);
		KMsg2 msgDone = new KMsg2("OnRequestPutBuildingInfoInvoke", _bc, _isOK ); 
		msgDone.Emit(-1, true);
	}
	
	public void OnFindBuildingInfobyNextLevelInvoke( ElnoRa.DBGradeTree _gt, bool _isOK )
	{
		Debug.Log("KNetworkService--------------------OnFindBuildingInfobyNextLevelInvoke:  " + _isOK);
		KMsg2 msgDone = new KMsg2("OnFindBuildingInfobyNextLevelInvoke", _gt, _isOK ); 
		msgDone.Emit(-1, true);
	}
	
	public void UpdateNextLevelInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------UpdateNextLevelInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("OnUpdateNextLevelInvoke", _isOK ); 
		msgDone.Emit(-1, true);
	}
	
	public void ProductOreOrPowerInvoke( bool _isOre, bool _isOK )
	{
		Debug.Log("KNetworkService--------------------ProductOreOrPowerInvoke: " + _isOK);
		KMsg2 msgDone = new KMsg2("OnProduceOreOrPowerInvoke", _isOre, _isOK ); 
		msgDone.Emit(-1, true);
	}
	
	public void FindProductAmmoInvoke( List<ElnoRa.DBAmmoInfo> _dbAmmoInfo, bool _isOK )
	{
		Debug.Log("KNetworkService--------------------FindProductAmmoInvoke: " + _isOK);
		KMsg2 msgDone = new KMsg2("OnFindProductAmmoInvoke", _dbAmmoInfo, _isOK ); 
		msgDone.Emit(-1, true);
	}
	
	public void FindProductSkillInvoke( List<ElnoRa.DBSkillInfo> _dbSkillInfo, bool _isOK )
	{
		Debug.Log("KNetworkService--------------------FindProductSkillInvoke: " + _isOK);
		KMsg2 msgDone = new KMsg2("OnFindProductSkillInvoke", _dbSkillInfo, _isOK ); 
		msgDone.Emit(-1, true);
	}
	
	public void ProductAmmoInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------ProductAmmoInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("OnProductAmmoInvoke", _isOK ); 
		msgDone.Emit(-1, true);
	}
	
	public void ProductSkillInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------ProductSkillInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("OnProductSkillInvoke", _isOK ); 
		msgDone.Emit(-1, true);
	}
	
	public void FindWeaponSkillInvoke( List<ElnoRa.DBSkillInfo> _skillList, bool _isOK )
	{
		Debug.Log("KNetworkService--------------------FindWeaponSkillInvoke: " + _isOK);
		KMsg2 msgDone = new KMsg2("OnFindWeaponSkillInvoke", _skillList, _isOK ); 
		msgDone.Emit(-1, true);
	}
	
	
	public void PutOnComponent()
	{
		Debug.Log("KNetworkService--------------------PutOnComponent");
		KMsg msgDone = new KMsg("OnPutOnComponent");
		msgDone.Emit(-1, true); 	    	
	}
	
	public void TakeOffComponent()
	{
		Debug.Log("KNetworkService--------------------TakeOffComponent");
		KMsg msgDone = new KMsg("OnTakeOffComponent");
		msgDone.Emit(-1, true); 	    		

	}

	public void OnPutOnOrTakeOffComponentFailed()
	{
		Debug.Log("KNetworkService--------------------OnPutOnOrTakeOffComponentFailed");
		KGameManager.Get().m_hintService.ShowBusy( false, KLocalizeManager.EMsgID.eInvalidID );
	}
		
	public void BuySomethingByOreInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------BuySomethingByOreInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("OnBuySomethingByOreInvoke", _isOK );
		msgDone.Emit(-1, true);		
	}
	
	public void BuyOreByCoinsInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------BuyOreByCoinsInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("OnBuyOreByGoldInvoke", _isOK );
		msgDone.Emit(-1, true);		
	}
	
	public void BuySlotInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------BuySlotInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("BuySlotInvoke", _isOK );
		msgDone.Emit(-1, true);
	}
	
	public void BuyGoldInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------BuyGoldInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("BuyGoldInvoke", _isOK );
		msgDone.Emit(-1, true);
	}
	
	public void UpgradeRank( bool _isUpgrade )
	{
		Debug.Log("KNetworkService--------------------UpgradeRank: " + _isUpgrade);
		KMsg1 msgDone = new KMsg1("UpgradeRank", _isUpgrade );
		msgDone.Emit(-1, true);
	}
	
	public void CreateUserSucceed()
	{
		Debug.Log("KNetworkService--------------------CreateUserSucceed");
		KMsg msgDone = new KMsg("CreateUserSucceed");
		msgDone.Emit(-1, true);		
	}
	
	public void CreateUserFailed()
	{
		Debug.Log("KNetworkService--------------------CreateUserFailed");
		KMsg msgDone = new KMsg("CreateUserFailed");
		msgDone.Emit(-1, true);		
	}
	
	public void ModifyImageInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------ModifyImageInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("OnChangeHeadIconInvoke", _isOK );
		msgDone.Emit(-1, true);
	}

	public void FindRankInfoInvoke( bool _isOK, ElnoRa.DBResponseMessage _response )
	{
		// The list is cleared even on failure. The entry loop below then still reads
		// _response.buildingbase, so the response must not be null.
		m_dbUserInfo.m_dbLeaderboardItemList.Clear();
		if ( _isOK )
		{
			m_dbUserInfo.m_yesterdayLBI = new KDBLeaderBoardItem();
			// The leaderboard reuses generic reply fields. energy is the position, power is
			// victories and slots is defeats. In each entry, initlevel is the position,
			// productivity is experience, poweradd is victories and oreadd is defeats.
			m_dbUserInfo.m_yesterdayLBI.m_idx = _response.userinfo.energy;
			m_dbUserInfo.m_yesterdayLBI.m_userID = _response.userinfo.userid;
			m_dbUserInfo.m_yesterdayLBI.m_userName = _response.userinfo.username;
			// For the player's own row, the locally held name replaces the server's name. This
			// keeps the generated guest name.
			if ( m_dbUserInfo.m_yesterdayLBI.m_userID == m_dbUserInfo.m_userID )
			{
				m_dbUserInfo.m_yesterdayLBI.m_userName = m_dbUserInfo.m_userName;
			}
			m_dbUserInfo.m_yesterdayLBI.m_exp = _response.userinfo.experience;
			m_dbUserInfo.m_yesterdayLBI.m_dbRank = m_dbUserInfo.GetRankByExp( m_dbUserInfo.m_yesterdayLBI.m_exp );
			m_dbUserInfo.m_yesterdayLBI.m_victoryCnt = _response.userinfo.power;
			m_dbUserInfo.m_yesterdayLBI.m_defeatedCnt = _response.userinfo.slots;
			m_dbUserInfo.m_yesterdayLBI.m_fightCnt = m_dbUserInfo.m_yesterdayLBI.m_victoryCnt + m_dbUserInfo.m_yesterdayLBI.m_defeatedCnt;
		}

		for ( int i = 0; i < _response.buildingbase.Count; ++i )
		{
			KDBLeaderBoardItem i3 = new KDBLeaderBoardItem();
			i3.m_idx = _response.buildingbase[ i ].initlevel;
			i3.m_userID = _response.buildingbase[ i ].buildingid;
			i3.m_userName = _response.buildingbase[ i ].buildingname;
			// Entries with no name show the player's own name when the ID matches, and the
			// localized anonymous label otherwise.
			if ( i3.m_userName == string.Empty )
			{
				if ( i3.m_userID == m_dbUserInfo.m_userID )
				{
					i3.m_userName = m_dbUserInfo.m_userName;
				} else {
					i3.m_userName = KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_AnonymousUser );
				}
			}
			i3.m_exp = _response.buildingbase[ i ].productivity;
			i3.m_dbRank = m_dbUserInfo.GetRankByExp( i3.m_exp );
			i3.m_victoryCnt = _response.buildingbase[ i ].poweradd;
			i3.m_defeatedCnt = _response.buildingbase[ i ].oreadd;
			i3.m_fightCnt = i3.m_victoryCnt + i3.m_defeatedCnt;
			m_dbUserInfo.m_dbLeaderboardItemList.Add( i3 );
		}

		KMsg1 msgDone = new KMsg1( "OnFindRankInfoInvoke", _isOK );
		msgDone.Emit( -1, true );
	}

	public void UserLotteryInvoke( ElnoRa.DBResponseMessage _response, bool _isOK )
	{
		if ( _isOK )
		{
			KMsg3 msgDone = new KMsg3( "UserLotteryInvoke", true, _response.bakstr, _response.baknum );
			msgDone.Emit( -1, true );
		} else {
			KMsg3 msgDone = new KMsg3( "UserLotteryInvoke", false, string.Empty, 0 );
			msgDone.Emit( -1, true );
		}
	}
	
	public void SpeedUpInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------SpeedUpInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("SpeedUpInvoke", _isOK );
		msgDone.Emit(-1, true);
	}
	
	public void BuyUnitByCoinsInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------BuyUnitByCoinsInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("BuyUnitByCoinsInvoke", _isOK );
		msgDone.Emit(-1, true);
	}
	
	public void BuyUnlimitsOrRenameByCoinsInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------BuyUnlimitsOrRenameByCoinsInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("BuyUnlimitsOrRenameByCoinsInvoke", _isOK );
		msgDone.Emit(-1, true);
	}
	
	public void GetSingleInvoke( int _freeCnt, bool _isOK )
	{
		Debug.Log("KNetworkService--------------------GetSingleInvoke: " + _isOK);
		KMsg2 msgDone = new KMsg2("GetSingleInvoke", _freeCnt, _isOK );
		msgDone.Emit(-1, true);
	}

	public void ReceiveMessageInvoke( ElnoRa.DBResponseMessage _response )
	{
		Debug.Log("KNetworkService--------------------ReceiveMessageInvoke");
		ParseMessage( _response );
		KGameManager gameMgr = KGameManager.Get();
		// When the mail panel is open it refreshes itself. Otherwise only the hint is updated, and
		// it shows just the unread mail count.
		if ( gameMgr.m_entryState.m_guiMailPanel.gameObject.activeSelf )
	        {
		    gameMgr.m_entryState.m_guiMailPanel.UpdateUI( 0 ); 
		} else {
			KGameManager.Get().m_entryState.m_mailNumHint.ShowMsgHint( m_dbUserInfo.GetUnReadMailNum() );
		}		
	}
	
	public void ReadSystemMessageInvoke( ElnoRa.DBResponseMessage _response, bool _isOK )
	{
		Debug.Log("KNetworkService--------------------ReadSystemMessageInvoke: " + _isOK);

		if ( _isOK ) 
		{
			ParseMessage( _response );
		}
		KMsg1 msgDone = new KMsg1("OnReadSystemMessageDone", _isOK );
		msgDone.Emit(-1, true);
	}
	
	/// <summary>
	/// Mail also arrives in buildingbase fields. productivity is the message type, buildingname is
	/// the sender, buildingmemo is the date, buildingid is the body, and power is the attachment
	/// count. The return value is the number of messages appended. Existing messages are not
	/// cleared.
	/// </summary>
	private int ParseMessage( ElnoRa.DBResponseMessage _response )
	{
		for ( int i=0; i<_response.buildingbase.Count; ++i )
		{
			KDBMsg msg = new KDBMsg();
			msg.m_msgType = _response.buildingbase[ i ].productivity.ToString();
			msg.m_sender = _response.buildingbase[ i ].buildingname;
			msg.m_sendDate = _response.buildingbase[ i ].buildingmemo;
			msg.m_message = _response.buildingbase[ i ].buildingid; 
			
			int cnt = _response.buildingbase[ i ].power;
			
			// power must not exceed the number of messageattachment entries, or indexing throws. A
			// negative count would never end the != loop without throwing.
			for ( int j=0; j!=cnt; ++j )
			{
				KDBAttachment attachment = new KDBAttachment();
				ElnoRa.DBMessageAttachment dbAttachment = _response.buildingbase[ i ].messageattachment[ j ];
				string strType = dbAttachment.attachmenttype;
				attachment.m_count = dbAttachment.attachmentnum;
				attachment.m_desc = dbAttachment.attachment;
				if ( strType.Equals("O") )
				{ // O	矿石
					attachment.m_attachmentType = "ore";
				} else if ( strType.Equals("A") )
				{ // A	弹药
					attachment.m_attachmentType = "ammo";
					// An unknown ammo code makes GetAmmoByID's result null here and throws.
					// Unrecognized type letters leave m_attachmentType unset, but the attachment
					// is still added.
					attachment.m_ammoName = m_dbUserInfo.GetAmmoByID( dbAttachment.attachmentcode ).m_ammoName;
				} else if ( strType.Equals("C") )
				{ // C	金币
					attachment.m_attachmentType = "gold";
				} else if ( strType.Equals("D") )
				{ // D	双倍经验
					attachment.m_attachmentType = "exp2";
				}
				
				msg.m_dbAttachmentList.Add( attachment );
			}			
				
			m_dbUserInfo.m_dbMsgList.Add( msg );
		}
		return _response.buildingbase.Count;
	}

	public void AddOreOrCoinsInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------AddOreOrCoinsInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("AddOreOrCoinsInvoke", _isOK );
		msgDone.Emit(-1, true);
	}
	
	public void AddAmmoInvoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------AddAmmoInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("AddAmmoInvoke", _isOK );
		msgDone.Emit(-1, true);
	}
	
	public void AddExp2Invoke( bool _isOK )
	{
		Debug.Log("KNetworkService--------------------AddExp2Invoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("AddExp2Invoke", _isOK );
		msgDone.Emit(-1, true);
	}
	
	public void SendMsgToOnlineUsersInvoke( bool _isOK )
	{
		KMsg1 msgDone = new KMsg1("SendMsgToOnlineUsersInvoke", _isOK );
		msgDone.Emit(-1, true);
	}

	public void SendMessageToUserInvoke( bool _isOK, bool _isOnline )
	{
		KMsg2 msgDone = new KMsg2("SendMessageToUserInvoke", _isOK, _isOnline );
		msgDone.Emit(-1, true);
	}
	
	public void ReceiveWorldChat( string _userName, string _rank, string _text )
	{
		// Messages with no sender name are added as anonymous and do not raise the new world chat
		// counter.
		if ( _userName.Length == 0 )
		{
			m_dbUserInfo.AddWorldChat( KLocalizeManager.GetLocalizeText( KLocalizeManager.EMsgID.eDesc_AnonymousUser ), _rank, _text );
		} else {
			++m_dbUserInfo.m_newWorldChatNum;
			KGameManager.Get().m_entryState.m_worldChatNumHint.ShowMsgHint( m_dbUserInfo.m_newWorldChatNum );
			m_dbUserInfo.AddWorldChat( _userName, _rank, _text );
		}
	}

	public void ReceiveFriendOnline( string _guid )
	{
		KDBPerson dbPerson = m_dbUserInfo.GetDBPersonByGuid( _guid );
		if ( dbPerson == null )
		{
			return;
		}
		dbPerson.IsOnline = true;
	}
	
	public void ReceiveFriendOffline( string _guid )
	{
		KDBPerson dbPerson = m_dbUserInfo.GetDBPersonByGuid( _guid );
		if ( dbPerson == null )
		{
			return;
		}
		dbPerson.IsOnline = false;
		// Going offline also removes that friend's room in the interface.
		RemoveFriendRoom(_guid);
	}
	
	public void ReceivePersonChat( string _guid, string _text )
	{
		KDBPerson dbPerson = m_dbUserInfo.GetDBPersonByGuid( _guid );
		if ( dbPerson == null )
		{
			return;
		}
		dbPerson.IsOnline = true;
		// A message from a friend also marks that friend as online. The hint total adds live
		// messages, unread chats and pending requests.
		dbPerson.AddPersonChat( dbPerson.m_name, dbPerson.m_rank, _text, System.DateTime.Now.ToString(), true, false );
		m_dbUserInfo.m_onlinePersonChatInfo++;
		KGameManager.Get().m_entryState.m_personChatNumHint.ShowMsgHint( m_dbUserInfo.m_onlinePersonChatInfo + m_dbUserInfo.m_unReadChatNum + m_dbUserInfo.m_waitApproveNum );
	}
	
	public void RequestFriendInvoke( string _result )
	{
		Debug.Log( "RequestFriendInvoke() : " + _result );
		KMsg1 msgDone = new KMsg1( "RequestFriendInvoke", _result );
		msgDone.Emit(-1, true);
	}
	
	public void FindUnreadMessageInvoke( ElnoRa.DBResponseMessage _response )
	{
		if ( _response.result.Equals("OK" ) )
		{
			// Unread chats move into the live counter, so the hint total stays the same while
			// m_unReadChatNum returns to zero.
			KGameManager.Get().m_dbUserInfo.m_onlinePersonChatInfo += KGameManager.Get().m_dbUserInfo.m_unReadChatNum;
			KGameManager.Get().m_dbUserInfo.m_unReadChatNum = 0;
			
			for ( int i = 0; i < _response.friendlist.Count; ++i )
			{
				KDBPerson dbPerson = m_dbUserInfo.GetDBPersonByGuid( _response.friendlist[ i ].friendid );
				if ( dbPerson == null )
				{		
					// An unknown friend ID skips only that entry.
					continue;
				}
				dbPerson.AddPersonChat( dbPerson.m_name, dbPerson.m_rank, _response.friendlist[ i ].friendmsg, _response.friendlist[ i ].treename, true, true );
			}
		} else {
			// new user,ignore.
		}
	}

	public void FindRequestFriendInvoke( ElnoRa.DBResponseMessage _response )
	{
		Debug.Log( "FindRequestFriendInvoke() : " + _response.result );
		if ( _response.result.Equals( "OK" ) )
		{
			// Pending requests move into the live counter, in the same way as unread chats.
			// Requests are appended without removing entries already held.
			KGameManager.Get().m_dbUserInfo.m_onlinePersonChatInfo += KGameManager.Get().m_dbUserInfo.m_waitApproveNum;
			KGameManager.Get().m_dbUserInfo.m_waitApproveNum = 0;
			for ( int i = 0; i < _response.friendlist.Count; ++i )
			{
				KDBRequestFriend dbRequestFriend = new KDBRequestFriend();
				dbRequestFriend.m_userID = _response.friendlist[ i ].friendid;
				dbRequestFriend.m_name = _response.friendlist[ i ].friendname;
				dbRequestFriend.m_rankID = _response.friendlist[ i ].treename;
				dbRequestFriend.m_headIcon = _response.friendlist[ i ].friendimg;
				dbRequestFriend.m_verifyMsg = _response.friendlist[ i ].friendmsg;
				dbRequestFriend.m_isOnline = _response.friendlist[ i ].msgtype;
				m_dbUserInfo.m_dbRequestFriendList.Add( dbRequestFriend );
				
			}
			KMsg1 msgDone = new KMsg1( "FindRequestFriendInvoke", true );
			msgDone.Emit(-1, true);
		} else {
			KMsg1 msgDone = new KMsg1( "FindRequestFriendInvoke", false );
			msgDone.Emit(-1, true);
		}
	}	
	
	public void DealRequestFriendInvoke( bool _isOK )
	{
		KMsg1 msgDone = new KMsg1( "DealRequestFriendInvoke", _isOK );
		msgDone.Emit(-1, true);
	}

	public void ReceiveOnlineRemoveFriend( string _guid )
	{
		KDBPerson d = m_dbUserInfo.UnRegisterFriend( _guid );
		if ( d != null ) 
		{
			KMsg1 msgDone = new KMsg1( "ReceiveOnlineRemoveFriend", d );
			msgDone.Emit(-1, true);
		}
	}

	public void RemoveFriendsInvoke( bool _isOK )
	{
		Debug.Log( "RemoveFriendsInvoke : " + _isOK );
		KMsg1 msgDone = new KMsg1( "RemoveFriendsInvoke", _isOK );
		msgDone.Emit(-1, true);
	}
	
	public void OnlineRequestFriend( string _guid, string _name, string _rank, string _headIcon, string _text )
	{
		Debug.Log( "OnlineRequestFriend : " + _name );
		KDBRequestFriend dbRequestFriend = new KDBRequestFriend();
		dbRequestFriend.m_userID = _guid;
		dbRequestFriend.m_name = _name;
		dbRequestFriend.m_rankID = _rank;
		dbRequestFriend.m_headIcon = _headIcon;
		dbRequestFriend.m_verifyMsg = _text;
		dbRequestFriend.m_isOnline = 1;
		m_dbUserInfo.m_dbRequestFriendList.Add( dbRequestFriend );
		m_dbUserInfo.m_waitApproveNum++;
		KGameManager.Get().m_entryState.m_personChatNumHint.ShowMsgHint( m_dbUserInfo.m_onlinePersonChatInfo + m_dbUserInfo.m_unReadChatNum + m_dbUserInfo.m_waitApproveNum );
		KMsg msgDone = new KMsg( "ShowOnlineRequestFriendInfo" );
		msgDone.Emit(-1, true);		
	}

	public void OnlineAgreedToMakeFriends( string _guid, string _name, string _rank, string _headIcon )
	{
		Debug.Log("AgreedToMakeFriends: " + _name );
		KDBPerson dbPerson = new KDBPerson();
		dbPerson.m_id = _guid;
		dbPerson.m_name = _name;
		if ( _headIcon == "N" )
		{
			dbPerson.m_headIconIdx = 1;
		} else {
			dbPerson.m_headIconIdx = int.Parse( _headIcon );
		}
		dbPerson.m_rank = _rank;
		dbPerson.IsOnline = true;
		// The new-friend event is emitted only if RegisterFriend accepted the person.
		if ( KGameManager.Get().m_dbUserInfo.RegisterFriend( dbPerson ) )
		{
			KMsg1 msgDone = new KMsg1( "AddNewFriend", dbPerson );
			msgDone.Emit(-1, true);
		}		
	}
	
	public void SubscribeMasterInvoke( bool _isOK, List<ElnoRa.DBUserFriends> _friendRoomList )
	{
		Debug.Log("SubscribeMasterInvoke: " + _isOK );
		// The room list is cleared before the result check, so a failure leaves it empty.
		// Listeners are notified either way.
		m_dbUserInfo.m_roomList.Clear();
		if ( _isOK )
		{
			for ( int i=0; i!= _friendRoomList.Count; ++i )
			{
				KDBRoom room = new KDBRoom();
				room.m_guid = _friendRoomList[ i ].friendid;
				room.m_name = _friendRoomList[ i ].treename;
				m_dbUserInfo.m_roomList.Add( room ); 
			}
		}
		KMsg msgDone = new KMsg("SubscribeMasterInvoke");
		msgDone.Emit(-1, true);	
	}

	public void AddFriendRoom( string _guid, string _name )
	{
		KMsg2 msgDone = new KMsg2("AddFriendRoom", _guid, _name );
		msgDone.Emit(-1, true);		
	}
	
	public void RemoveFriendRoom( string _guid )
	{
		KMsg1 msgDone = new KMsg1("RemoveFriendRoom", _guid );
		msgDone.Emit(-1, true);	
	}		
	
    public void OnServerInitialized()
    {
		Debug.Log("KNetworkService--------------------OnServerInitialized");
		// The host is registered only after the server reports that it is initialized.
		GameClient.MasterServer.RegisterHost();
        Debug.Log(".RegisterHost - Success!");
		KMsg msgDone = new KMsg("OnServerInitialized");
		msgDone.Emit(-1, true);    
    }
    
    public void OnPlayerConnectedToServer(GameClient.NetworkPlayer _np)
    {
		Debug.Log("KNetworkService--------------------OnPlayerConnectedToServer");
		KMsg1 msgDone = new KMsg1("OnPlayerConnectedToServer", _np);
		msgDone.Emit(-1, true);  
    }
    
    public void OnPlayerDisconnectedToServer(GameClient.NetworkPlayer _np)
    {
		Debug.Log("KNetworkService--------------------OnPlayerDisconnectedToServer");
		KMsg1 msgDone = new KMsg1("OnPlayerDisconnectedToServer", _np);
		msgDone.Emit(-1, true); 
    }
    
    public void OnConnectedToServer()
    {
		Debug.Log("KNetworkService--------------------OnConnectedToServer");
		KMsg msgDone = new KMsg("OnConnectedToServer");
		msgDone.Emit(-1, true); 
    }

    public void OnRequestHostListToServer()
    {
		Debug.Log("KNetworkService--------------------OnRequestHostListToServer");
		KMsg msgDone = new KMsg("OnRequestHostListToServer");
		msgDone.Emit(-1, true);
    }

    public void RegisterHostInvoke( bool _isOK )
    {
		Debug.Log("KNetworkService--------------------RegisterHostInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("RegisterHostInvoke", _isOK);
		msgDone.Emit(-1, true);	
    }
    
    public void OnRegistedMasterServer()
    {   
		Debug.Log("KNetworkService--------------------OnRegistedMasterServer");
		KMsg msgDone = new KMsg("OnRegistedMasterServer");
		msgDone.Emit(-1, true);
    }

    public void OnDisconnectedFromServer2( GameClient.NetworkDisconnection info )
    {
		Debug.Log("KNetworkService--------------------OnDisconnectedFromServer2");	
		KMsg1 msgDone = new KMsg1("OnDisconnectedFromServer2", info );
		msgDone.Emit(-1, true);  
    }    

	public void OnDisconnectedFromNetwork()
    {
		Debug.Log("KNetworkService--------------------OnDisconnectedFromNetwork");
		KMsg msgDone = new KMsg("OnDisconnectedFromNetwork");
		msgDone.Emit(-1, true); 
    }
	
	public void OnDisconnectedFromNoServer()
    {
		Debug.Log("KNetworkService--------------------OnDisconnectedFromNoServer");
		KMsg msgDone = new KMsg("OnDisconnectedFromNoServer");
		msgDone.Emit(-1, true); 
    }
	
	public void OnUpdateHostInfoInvoke(bool _isOK)
	{
		Debug.Log("KNetworkService--------------------OnUpdateHostInfoInvoke: " + _isOK);
		KMsg1 msgDone = new KMsg1("OnUpdateHostInfoInvoke", _isOK);
		msgDone.Emit(-1, true);	    	    
	}
}
