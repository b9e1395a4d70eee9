using System;
using System.IO;
using System.Runtime.InteropServices;

public static class FileDeleter
{
	/// <summary>
	/// Returns true when the file is already gone. A file that can't be deleted because of an
	/// IOException is renamed instead, and success then means the shell call returned 0. Other
	/// exceptions, such as access denied, propagate.
	/// </summary>
	public static bool DeleteFile(string path)
	{
		if (!File.Exists(path))
		{
			return true;
		}
		bool result;
		try
		{
			FileDeleter.ClearReadOnly(path);
			File.Delete(path);
			result = true;
		}
		catch (IOException)
		{
			string newName = FileDeleter.BuildRenamedFileName(path);
			result = (FileDeleter.RenameWithShell(path, newName) == 0);
		}
		return result;
	}

	private static void ClearReadOnly(string path)
	{
		FileInfo fileInfo = new FileInfo(path);
		if (fileInfo.IsReadOnly)
		{
			fileInfo.IsReadOnly = false;
		}
	}

	private static string BuildRenamedFileName(string path)
	{
		string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
		string extension = Path.GetExtension(path);
		// The name gets a timestamp so that repeated renames of the same file don't collide.
		string value = DateTime.Now.ToString(StringTable.mi(1948864846));
		return fileNameWithoutExtension + StringTable.mi(1948864869) + value + extension;
	}

	private static int RenameWithShell(string sourcePath, string targetName)
	{
		string pSource = FileDeleter.ToMultiString(new string[]
		{
			sourcePath
		});
		string pTarget = FileDeleter.ToMultiString(new string[]
		{
			targetName
		});
		Shell32.SHFILEOPSTRUCT operation = new Shell32.SHFILEOPSTRUCT
		{
			fFlags = Shell32.SilentFlags,
			wFunc = 4u,
			pFrom = Marshal.StringToHGlobalUni(pSource),
			pTo = Marshal.StringToHGlobalUni(pTarget),
			hwnd = IntPtr.Zero,
			fAnyOperationsAborted = 0,
			hNameMappings = IntPtr.Zero,
			lpszProgressTitle = string.Empty
		};
		try
		{
			return Shell32.SHFileOperation(ref operation);
		}
		finally
		{
			Marshal.FreeHGlobal(operation.pFrom);
			Marshal.FreeHGlobal(operation.pTo);
		}
	}

	/// <summary>
	/// Joins the paths with a separator and appends a terminator. The shell call expects
	/// multi-string lists like this. A null input gives an empty string.
	/// </summary>
	private static string ToMultiString(string[] paths)
	{
		if (paths != null)
		{
			return string.Join(StringTable.mi(1948857357), paths) + StringTable.mi(1948864873);
		}
		return string.Empty;
	}
}
