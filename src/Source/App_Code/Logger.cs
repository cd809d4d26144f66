using System;
using System.IO;

namespace ApplicationLogger{

	/// <summary>
	/// Writes one line per call to the log file named by the caller, opening and closing it each
	/// time, so nothing stays buffered between calls.
	/// </summary>
	public class Logger
	{
		//format <date time MessageType className functionName message>
		private static string UNSPECIFIED_MSG="UNSPECIFIED";
		private static string ENTRY_MSG="ENTRY";
		private static string EXIT_MSG="EXIT";
		private static string CRITICAL_MSG="CRITICAL";
		private static string ERROR_MSG="ERROR";
		private static string EXCEPTION_OK_MSG="EXCEPTION_OK";
		private static string EXCEPTION_BAD_MSG="EXCEPTION_BAD";
		private static string WARNING_MSG="WARNING";
		private static string INFORMATION_MSG="INFORMATION";
		private static string NOTIFICATION_MSG="NOTIFICATION";
		private static string DEBUG_MSG="DEBUG";
		private static string SUCCESS_MSG="SUCCESS";
		private static string FAILURE_MSG="FAILURE";

        public static void LogUnspecifiedMsg(string fileName, string className, string functionName, string msg){
			// If any argument is null the call does nothing and reports nothing; an empty string
			// is still written.
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				// Each field sits in angle brackets and nothing is escaped, so a message holding
				// ">" or a line break makes the line ambiguous to split.
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + UNSPECIFIED_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				//write to file
				writeLine(fileName, fileLine);
			}
		}
        public static void LogEntryMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + ENTRY_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				//write to file
				writeLine(fileName, fileLine);
			}
		}
		public static void LogExitMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + EXIT_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				//write to file
				writeLine(fileName, fileLine);
			}
		}
		public static void LogCriticalMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + CRITICAL_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				//write to file
				writeLine(fileName, fileLine);
			}
		}
        public static void LogErrorMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + ERROR_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				writeLine(fileName, fileLine);
			}
		}
        public static void LogExceptionOkMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + EXCEPTION_OK_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				writeLine(fileName, fileLine);
			}
		}
        public static void LogExceptionBadMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + EXCEPTION_BAD_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				writeLine(fileName, fileLine);
			}
		}
        public static void LogWarningMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + WARNING_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				writeLine(fileName, fileLine);
			}
		}
        public static void LogInformationMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + INFORMATION_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				writeLine(fileName, fileLine);
			}
		}
        public static void LogNotificationMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + NOTIFICATION_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				writeLine(fileName, fileLine);
			}
		}
        public static void LogDebugMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + DEBUG_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				writeLine(fileName, fileLine);
			}
		}
        public static void LogSuccessMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + SUCCESS_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				writeLine(fileName, fileLine);
			}
		}
        public static void LogFailureMsg(string fileName, string className, string functionName, string msg){
			if(fileName!=null && className!=null && functionName!=null && msg!=null){
				string fileLine = "<" + getDate() + "> <" + getTime() + "> <" + FAILURE_MSG + "> " +
				"<" + className +"> <" + functionName + "> <" + msg + ">";
				
				writeLine(fileName, fileLine);
			}
		}

		//********************** writeLine **************
		private static bool writeLine(string fileName, string fileLine)
		{
			// True only when the file opened and the line was written; any exception is swallowed
			// and gives false.
			bool op = false;
			TextWriter tr = null;
			try
			{
				tr = openFile(fileName);		//open file for appending
				if(tr!=null)
				{
					tr.WriteLine(fileLine);		//write the line to the file
					
					tr.Close();					//close the file
					op = true;
				}
			}
			catch(Exception ex)
			{
				string errorMsg = "An exception occured in Class Logger, writeLine\n" + ex.Message;
			}
			return op;
		}

		//********************** textWriter ************* 
		private static TextWriter openFile(String absFilePath)
		{
			TextWriter tr = null;
			try
			{
				//ensure that the directories exist for the specified directory path, if the directory 
				//does not exist create it
				if(!ensureDirPathExists(absFilePath))
				{
					// ensureDirPathExists also returns false when the file already exists, so this
					// runs then too; it only creates directories that are missing, so an existing
					// file is left as it is.
					createFileDirectoryPath(absFilePath);
				}

				//open a file to write to
				// boolean parameter says if the file should be appended to (true) or 
				//overwritten (false)
				tr =  new StreamWriter(@absFilePath, true);
			}
			catch(Exception ex)
			{
				string errorMsg = "An exception occured in Class Logger, Function openFile\n" + ex.Message;
			}
			// Null when the directories or the file could not be made, which writeLine treats as
			// "write nothing".
			return tr;
		}

		//******************** date and time functions *
		private static string getDate()
		{
			string curDate = null;
			// Neither date nor time is zero padded, so month 3 day 7 gives "3.7." before the year,
			// and 09:05:07 gives "9.5.7".
			curDate = DateTime.Now.Month + "." + DateTime.Now.Day + "." + DateTime.Now.Year;
			return curDate;
		}
		private static string getTime()
		{
			string curTime = null;
			curTime = DateTime.Now.Hour + "." + DateTime.Now.Minute + "." + DateTime.Now.Second; //get the hours and minutes and secconds
			return curTime;
		}

		//************** create function directories
		//******************************************
		private static bool ensureDirPathExists(string absFilepath)
		{
			bool op = false;
			if(absFilepath!=null)
			{
				// Only a missing file is checked, so the result is false both when the file exists
				// and when its directory is missing.
				if(!File.Exists(absFilepath))
				{
					char[] chDelimArr = {'\\'};
					string[] absFilepathParTokenArr = null;
					string tempAbsFilepath = null;
					try 
					{
						tempAbsFilepath = null;
						// Splits on backslash only; a path using forward slashes gives one token
						// and the result is false.
						absFilepathParTokenArr = absFilepath.Split(chDelimArr);
						if(absFilepathParTokenArr.Length>1)
						{
							for(int i=0 ; i<(absFilepathParTokenArr.Length-1) ; i++) //fail safe at second to last directory, weill not get to the file name cuz 
							{																	//second to last token is directory then file core name
								tempAbsFilepath += absFilepathParTokenArr[i] + "\\";			// @"c:\a\b\c\d\my.txt" will break into @"c:\", @"a\", @"b\", @"c\", @"d\", 
							}																	//then it won't append "my.txt" because i goes to the second to last token of @"d\"
							// For @"c:\a\my.txt" this checks @"c:\a\", the path without its last
							// token.
							if(Directory.Exists(tempAbsFilepath))
							{
								op = true;	//this function returns true
							}
						}
					}
					catch
					{
						op = false;
					}
				}
			}
			return op;
		}
		//**********************************
		private static bool createFileDirectoryPath(string absPath)	//path will most likely be the path of the file
		{															// make directories from the root to the file directory specified in passed path
			bool op = false;
			char[] chDelimArr = {'\\'};			//make backslash character an array of size 1
			if(absPath!=null)
			{
				try
				{
					string[] absPathParArr = absPath.Split(chDelimArr);
					absPath = null;
					if(absPathParArr.Length>1)
					{
						// The first token must already be an existing directory, such as a drive,
						// so a path that does not start from one creates nothing.
						if(Directory.Exists(absPathParArr[0]))
						{
							absPath = absPathParArr[0];
							// The last token is taken as the file name and is never made a
							// directory; @"c:\a\b\my.txt" creates @"c:\a" and then @"c:\a\b" as
							// needed.
							for(int i=1 ; i<absPathParArr.Length-1 ; i++) //fail safe at second to last directory, weill not get to the file name cuz 
							{																	//second to last token is directory then file core name
								absPath  += "\\" + absPathParArr[i];			// @"c:\a\b\c\d\my.txt" will break into @"c:\", @"a\", @"b\", @"c\", @"d\", 
								if(!Directory.Exists(absPath))									//then it won't append "my.txt" because i goes to the second to last token of @"d\"
								{													//if directory at index does not exist, create it
									// Creating each level in order means every parent is present
									// before its child.
									Directory.CreateDirectory(absPath);
								}
							}
							absPath += absPathParArr[absPathParArr.Length-1];
							op = true;	//this function returns true
						}
					}
				}
				catch
				{
					op = false;
				}
			}
			return op;
		}
	}
}
