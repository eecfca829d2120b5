/*
 * Creates respawned players from existing ones and makes up names and birth dates for them. Each
 * routine saves the global random seed, seeds it from its inputs and restores it at the end, so
 * the caller's random sequence continues unchanged. RollThroughRespawns overwrites fields of an
 * existing record, while RespawnPlayer builds a new PlayerData from a field array copied from the
 * source player.
 */
using UnityEngine;
using System;
using System.IO.Compression;
using System.Collections.Generic;

using System.Security.Cryptography;

public class Generator : MonoBehaviour
{
    public Generator()
	{
    }
	
	/// <summary>
	/// Rewrites the record at respawnindex with the new nationality, a birth date for the given age
	/// and a starting rating set by the source player's potential. It returns respawnindex even
	/// when the guard fails and nothing is written.
	/// </summary>
	public static int RollThroughRespawns(int playerid, System.DateTime thedate, short age, short nationality, int respawnindex)
	{
        int oldseed = Game.instance.Random.GetSeed();
        // Example: seed 100, player 5000, age 18 and nationality 30 sum to 5148; 5148 × 1234 =
        // 6,352,632, and modulo 32768 that gives 28,408.
        Game.instance.Random.SetSeed((oldseed + playerid + age + nationality) * 1234 % 32768);

        if (PlayerData.PlayerExists(playerid) && age>0 && nationality>0)
		{
			System.DateTime dob=GetPlayerDOB(thedate, age);
			
			short country=nationality;
			short potential=PlayerData.GetPotential (playerid);
			
            short rating = 60;
			
			// Starting rating: potential 85 or more gives 75, 75 or more gives 70, 70 or more
			// gives 65, and anything lower gives 60.
			if (potential>=85)
			{
                rating = 75;
			}
			else if (potential>=75)
			{
                rating = 70;
			}
			else if (potential>=70)
			{
                rating = 65;
			}

            Game.instance.g_PlayerData[respawnindex].CountryDataID = country;
            Game.instance.g_PlayerData[respawnindex].Rating = rating;
            Game.instance.g_PlayerData[respawnindex].DateOfBirth = dob;
            Game.instance.g_PlayerData[respawnindex].SpecialChars = false;
            Game.instance.g_PlayerData[respawnindex].Potential = potential;
            Game.instance.g_PlayerData[respawnindex].InDecline = false;
            Game.instance.g_PlayerData[respawnindex].Status = 2;
        }

        Game.instance.Random.SetSeed(oldseed);
        
        return respawnindex;
	}

	public static void VIPRespawn() {
        // do nothing
    }
    
	/// <summary>
	/// Builds a respawned copy of playerid with a new nationality, birth date and starting rating.
	/// It stores the copy at respawnindex, or at a fresh ID when respawnindex is -1, and marks the
	/// source as respawned. It returns the new ID, or 0 if the guard fails.
	/// </summary>
	public static int RespawnPlayer(int playerid, System.DateTime thedate, int age, int nationality, int respawnindex)
	{
        int oldseed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed((oldseed + playerid + age + nationality) * 1234 % 32768);
        int theplayerid = 0;

        if (PlayerData.PlayerExists(playerid) && age > 0 && nationality > 0)
		{
			DateTime dob=GetPlayerDOB(thedate, age);
			
			int country=nationality;
			int potential=PlayerData.GetPotential (playerid);
			
            int rating = 60;

			if (potential>=85)
			{
                rating = 75;
			}
			else if (potential>=75)
			{
                rating = 70;
            }
			else if (potential>=70)
			{
                rating = 65;
            }
			
			if (respawnindex!=-1)
			{
				theplayerid=respawnindex;
			}
			else 
			{
                theplayerid = Game.instance.g_PlayerData_NextPlayerID;
                Game.instance.g_PlayerData_NextPlayerID++;            
            }
			
			// PlayerData reads this array by position: 3 position, 4 preferred position, 5
			// country, 6 rating, 7 birth date in epoch seconds, 8 foot, 10 height, 11 weight, 12
			// potential, 14 description, 16 ID.
			string[] playerdataarr = { string.Empty, string.Empty, string.Empty, PlayerData.GetPosition(playerid).ToString(), PlayerData.GetPreferredPosition(playerid).ToString(), country.ToString(), rating.ToString(), dob.GetEpochSeconds().ToString(), PlayerData.GetFoot(playerid).ToString(), string.Empty, PlayerData.GetHeight(playerid).ToString(), PlayerData.GetWeight(playerid).ToString(), PlayerData.GetPotential(playerid).ToString(), string.Empty, PlayerData.GetDescription(playerid).ToString(), string.Empty, theplayerid.ToString() };
            Game.instance.g_PlayerData[theplayerid] = new PlayerData(playerdataarr);
			
            // Attribute data is copied only when the source has a non-empty rank string.
            if (PlayerData.GetAttributesRank (playerid)!=null && PlayerData.GetAttributesRank (playerid)!=string.Empty)
			{
				string[] attributesArr = { string.Empty, PlayerData.GetAttributesRankVotes(playerid).ToString(), PlayerData.GetAttributesRank(playerid).ToString() };
                Game.instance.g_PlayerData[theplayerid].SetAttributeData(attributesArr);
			}
			
            Game.instance.g_PlayerData[theplayerid].GeneratedPotential = Player.GetPotential(playerid);
            Game.instance.g_PlayerData[theplayerid].Status = 2;
            Game.instance.g_PlayerData[theplayerid].RespawnDate = thedate;
            Game.instance.g_PlayerData[playerid].IsRespawned = true;
		}
		Game.instance.Random.SetSeed(oldseed);

        return theplayerid;
	}

	/// <summary>
	/// Subtracts the age in years, then a random number of days drawn with GetRand(365) when the
	/// resulting year is a leap year and GetRand(364) otherwise.
	/// </summary>
	public static System.DateTime GetPlayerDOB(System.DateTime playerdob, int age)
	{
        System.DateTime dob= playerdob.AddYears (-age);
		
		if (System.DateTime.IsLeapYear(dob.Year))
		{
            dob = dob.AddDays(-Game.instance.Random.GetRand (365));
        }
		else
		{
            dob = dob.AddDays(-Game.instance.Random.GetRand(364));
        }

        return dob;
    }

	/// <summary>
	/// Returns "forename,surname,0". Each part is taken from a player of the same country with no
	/// special characters, searching IDs below firstRespawnPlayerId from a seeded random start and
	/// wrapping around; if nothing matches, John and Smith are used instead.
	/// </summary>
	public static string GetPlayerName(int playerid, DateTime dob, int countrydataid)
	{
		string playername=string.Empty;
        int oldseed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed((playerid + dob.GetEpochSeconds()) * 1234 % 32768);
        Dictionary<int, PlayerData> playerdata = Game.instance.g_PlayerData;
        int numplayers = Game.instance.g_player_respawnprofile.firstRespawnPlayerId;
        int searchrandom = Game.instance.Random.GetRand () % numplayers;
		
		bool forenameFound=false;
		//Forename search
		for (int i=0;i<numplayers;i++)
		{
			if (searchrandom>0 && PlayerData.PlayerExists(searchrandom) && playerdata[searchrandom].CountryDataID==countrydataid && !playerdata[searchrandom].SpecialChars && playerdata[searchrandom].Forename!=string.Empty)
			{
				playername += playerdata[searchrandom].Forename + ",";
				forenameFound=true;
				break;
			}
			// The search wraps around; with 1000 IDs and a start at 998 it checks 998, 999, then
			// 0, which the test above skips, then 1.
			searchrandom = (searchrandom + 1) % numplayers;
		}
		if (!forenameFound)
		{
			playername += "John,";
		}
		
		searchrandom = Game.instance.Random.GetRand() % numplayers;
		bool surnameFound = false;
		//Surname search
		for (int i = 0; i < numplayers; i++)
		{
			if (searchrandom > 0 && PlayerData.PlayerExists(searchrandom) && playerdata[searchrandom].CountryDataID == countrydataid && !playerdata[searchrandom].SpecialChars && playerdata[searchrandom].Surname != string.Empty)
			{
                playername += playerdata[searchrandom].Surname + ",";
				surnameFound = true;
				break;
			}
			searchrandom = (searchrandom + 1) % numplayers;
		}
		if (!surnameFound)
		{
            playername += "Smith,";
		}
        playername += "0";
        Game.instance.Random.SetSeed(oldseed);
        return playername;
	}
}
