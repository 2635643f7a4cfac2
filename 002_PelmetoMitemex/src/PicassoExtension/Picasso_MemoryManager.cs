/*
 * Deletes files whose last-modified time is older than a given number of days, either one named
 * file or every file under a directory tree. The tree variant runs on a background task, collects
 * files with an explicit stack-based walk, and checks each file. Failures are passed to the
 * exception logger instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;

using Pelmeto.BL.Controllers;
using Java.Nio;
using Pelmeto.Mitemex.BL.Controllers;
using Java.IO;
using Java.Util;

namespace Pelmeto.Mitemex.PicassoExtension
{
	public static class Picasso_MemoryManager
	{
		public static bool DeleteFileOlderThan(int days, string folderPathAndName, string fileName)
		{
			// Paths are joined by plain concatenation, so the folder path must end with a
			// separator.
			File file = new File(folderPathAndName + fileName);
				
			return DeleteFileOlderThan(days, file);
		}

		public static bool DeleteFileOlderThan (int days, File file)
		{
			try {

				Calendar calendar = Calendar.Instance;

				// Example: days = 7 moves the cutoff to this moment one week ago, and a file
				// modified before that is deleted. A file that does not exist reports a
				// last-modified time of 0, so it counts as old.
				calendar.Add(CalendarField.DayOfYear, days*-1);

				Date modify = new Date(file.LastModified());
					
				if (modify.Before(calendar.Time))
				{
					file.Delete();
				}
					
				// True means the check ran without an exception, whether or not the file was old
				// enough to delete.
				return true;


			} catch (Exception ex)
			{
				System.BzLogging.SendException (ex, "");
			}


			return false;
		}

		public static void DeleteFilesOlderThan(int days, string folderPathNames)
		{
			Task.Run(() => 
			{
				bool isDeleted = false;
				int deleteCount = 0;
				File directory = new File(folderPathNames);

				if (directory.Exists())
				{
					IList<File> files = GetAllFilesInDir(directory);

					foreach (File file in files)
					{
						isDeleted = DeleteFileOlderThan(days, file);
						if (isDeleted)
						{
							deleteCount++;
						}
					}
				}


			});
		}

		public static IList<File> GetAllFilesInDir (File dir)
		{

			if (dir == null)
				return null;
					
			IList<File> fileList = new List<File>(); 
			Stack<File> stack = new Stack<File>();

			stack.Clear();
			stack.Push(dir);

			try {

				while (stack.Any()) 
				{
					File currentDir = stack.Pop();
					File[] files = currentDir.ListFiles();

					foreach (File file in files) 
					{
						if (file.IsDirectory) 
						{
							stack.Push(file);
						} 
						else 
						{
							fileList.Add(file);
						}
					}
				} 


			} catch (Exception ex) {

				System.BzLogging.SendException (ex, "");
			}

			return fileList;

		}

	}
}
