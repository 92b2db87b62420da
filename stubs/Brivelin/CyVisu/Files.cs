// Plain stand-in for Brivelin.CyVisu.Files (not rebuilt): the chunks of an object file and the
// decoding of its info chunk. Written for this project from the callers in Brivelin.CyApp.
using System;
using System.Text;

namespace Brivelin.CyVisu.Files
{
    /// <summary>
    /// A chunk of an object file: its id and its bytes.
    /// </summary>
    public class FileChunk
    {
        public FileChunk(int chunkID, byte[] data)
        {
            ChunkID = chunkID;
            Data = data ?? new byte[0];
        }

        public int ChunkID { get; private set; }

        public byte[] Data { get; private set; }
    }

    public static class BrivelinChunkIDs
    {
        /// <summary>
        /// The chunk that says what kind of object the file holds.
        /// </summary>
        public const int CYG_CHUNK_ID_INFO = 0x0100;
    }

    public enum CygObjectType
    {
        Mesh,
        Plan,
        Panel,
        Patch,
        Transform
    }

    public class CygFileInfo
    {
        public CygFileInfo(CygObjectType objectType)
        {
            ObjectType = objectType;
        }

        public CygObjectType ObjectType { get; private set; }
    }

    public static class CygFile
    {
        /// <summary>
        /// The info in an info chunk, whose bytes are the object type's name in UTF-8; null for
        /// another chunk or an unknown name.
        /// </summary>
        public static CygFileInfo DecodeInfoChunk(FileChunk chunk)
        {
            if (chunk == null || chunk.ChunkID != BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
                return null;
            CygObjectType type;
            string name = Encoding.UTF8.GetString(chunk.Data).Trim();
            return Enum.TryParse(name, true, out type) ? new CygFileInfo(type) : null;
        }
    }
}
