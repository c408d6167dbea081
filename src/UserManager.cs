/*
 * Fetches the current user's record through the Director's PHP handler and keeps it in kUser, so
 * high scores can be posted once a user is loaded. GetUserData sends an empty form and names
 * GetUser as the callback, which parses the semicolon-separated reply.
 */
using System;
using UnityEngine;

public class UserManager : MonoBehaviour
{
  public class User
  {
    public int    id;
    public string fbid;
    public string f_name;
    public string pic_url;
    public int    score;
    public Texture2D pic = new Texture2D(50, 50);
  }

  public Director kDirector;
  public User kUser;

  public void GetUserData()
  {
    Log.Add("Requesting UserID.");
    WWWForm kForm = new WWWForm();
    kDirector.PHP.Request(kForm, PHPHandler.Action.GetUser, GetUser);
  } 

  public void GetUser(string text)
  {
    string[] aData = text.Split(';');
    // The reply is accepted only when it has more than one field and does not start with '<'. For
    // example, "7;123;Ann;url" gives id 7, fbid "123", name "Ann".
    if (1 < aData.Length && '<' != aData[0][0])
    {
      User kNewUser = new User();
      kNewUser.id    = int.Parse(aData[0]);
      kNewUser.fbid  = aData[1];
      kNewUser.f_name = aData[2];
      kNewUser.pic_url = aData[3];
      kUser = kNewUser;
      Log.Add("Received UserID: " + kUser.id + " FbId: " + kUser.fbid);
      Log.Add("UserID Name: " + kUser.f_name);
    }
    else 
      Log.Add("Couldn't get user data");
  }

  public void SubmitHighScore(float score)
  {
    // A score submitted before GetUser has stored a user is dropped without a log entry.
    if (null != kUser)
    {
      Log.Add("Submiting High Score.");
      WWWForm kForm = new WWWForm();
      kForm.AddField("val", score.ToString());
      kDirector.PHP.Request(kForm, PHPHandler.Action.SubmitHighScore);
    }
  }
} //: UserManager
