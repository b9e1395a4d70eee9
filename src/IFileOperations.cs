/*
 * Contract for checking whether a file exists and deleting it, each reporting its outcome as a
 * Boolean.
 */
using System;

public interface IFileOperations
{
    Boolean FileExists(string filePath);
    Boolean DeleteFile(string filePath);
}
