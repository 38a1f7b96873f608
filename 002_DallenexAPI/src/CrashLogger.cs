/*
 * Uploads the stored crash reports to the configured crash-log URL as one JSON array of time and
 * text entries, and clears them locally only when the request returns no error.
 */
using System;
using System.Collections;
using MiniJSON;
using UnityEngine;

public static class CrashLogger {
  
  static Action<AuthWWW.Result> rm;
  
  public static void ReportCrashes(){
    AuthWWW www = new AuthWWW(GameSettings.instance.definition.crashLogURL , GameSettings.instance.buildSettings.projectKey);
    
    Hashtable[] crashes = new Hashtable[ CrashReport.reports.Length ];
    int count = 0;
    
    foreach( CrashReport report in CrashReport.reports ){
      Hashtable crash = new Hashtable();
      crash.Add( "date_logged" , report.time.ToString("yyyy-MM-dd HH:mm:ss") );
      crash.Add( "content" , report.text);
      
      crashes[count] = crash;
      count ++;
    }
    
    // With no stored reports, no request is sent.
    if(count > 0) {
      
      www.form.Add("crash_logs", Json.Serialize(crashes));
      www.form.Add("cmd", "common.crashReport");
      www.Send(result => {
        if(null == result.error ){
          CrashReport.RemoveAll();
        }
      });
    }
  }
}
