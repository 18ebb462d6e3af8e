/*
 * Reads a container holding a binary header, the image bytes of each animation phase and a table
 * of 8-byte offsets to those blocks. load copies every phase's bytes into memory and decodes phase
 * 0; decodeImage turns a phase into a Bitmap on demand and keeps recently used images in a cache
 * whose capacity comes from CacheSize in bytes and the image dimensions. Offsets are relative to
 * the stream position where the header starts, and a lock guards the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;

namespace CommonClasses
{    
    public class CAnimateImageReader
    {
        /// <summary>
        /// Header marshalled with default sequential layout: int, long, int, long take 32 bytes,
        /// including 4 bytes of padding after each int.
        /// </summary>
        public struct CHeader
        {
            public int    m_version;
            public long   m_stream_length;
            public int    m_number_phases;
            public long   m_offset_lists;


            public CHeader(bool _empty)
            {
                m_version = 0;
                m_stream_length = 0;
                m_number_phases = 0;
                m_offset_lists = 0;
            }

            public void reset()
            {
                m_version = 0;
                m_stream_length = 0;
                m_number_phases = 0;
                m_offset_lists = 0;
            }

            public void fillFrom(CHeader _header)
            {
                m_version = _header.m_version;
                m_number_phases = _header.m_number_phases;
                m_offset_lists = _header.m_offset_lists;
                m_stream_length = _header.m_stream_length;                
            }

            /// <summary>
            /// Reads size() bytes, pins the buffer and marshals it into a temporary header, then
            /// copies those fields into this one.
            /// </summary>
            public void load(Stream _s)
            {                
                long lsz = size();
                byte[] larr = new byte[lsz];

                _s.Read(larr, 0, (int)lsz);
                GCHandle handle = GCHandle.Alloc(larr, GCHandleType.Pinned);
                CHeader t = (CHeader)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(CHeader));
                handle.Free();               
                fillFrom(t);
            }

            public byte[] toByteArray()
            {
                byte[] lret = new byte[size()];
                GCHandle handle = GCHandle.Alloc(lret, GCHandleType.Pinned);
                Marshal.StructureToPtr(this, handle.AddrOfPinnedObject(), false);
                handle.Free();
                return lret;
            }

            public void save(Stream _s)
            {
                byte[] bytes = toByteArray();
                _s.Write(bytes, 0, bytes.Length);
            }

            /// <summary>
            /// Marshal.SizeOf counts padding, so the file's header must use the same layout.
            /// </summary>
            static long size()
            {
                return Marshal.SizeOf(typeof(CAnimateImageReader.CHeader));
            }
        };

        CHeader                m_header = new CHeader();
        Dictionary<int, byte[]> m_streams = new Dictionary<int, byte[]>();
        Dictionary<int, Image>  m_images = new Dictionary<int, Image>();
        List<int>               m_images_pool = new List<int>();
        /// <summary>
        /// Cache limit in bytes; 0 lets every phase stay decoded.
        /// </summary>
        int                     m_cache_size = 0;
        /// <summary>
        /// Size of the first decoded image; 0 by 0 means not yet known.
        /// </summary>
        Size m_resolution = new Size(0,0);
        readonly object m_lock_object = new object();

        public int Phases { get { return m_header.m_number_phases; } }
        public int CacheSize { get { return m_cache_size; } set { m_cache_size = value; } }
        public Size Dimensions { get { return m_resolution; } }

         public CAnimateImageReader()
        {

        }

        /// <summary>
        /// Any failure to open or parse the file gives false with the header reset, so Phases reads
        /// 0.
        /// </summary>
        public bool load(string _filename)
        {
            m_header.reset();

            bool lsucc = true;
            try
            {
                using (FileStream fs = new FileStream(_filename, FileMode.Open))
                {
                    lsucc = load(fs);
                }
            }
            catch (Exception)
            { 
                m_header.reset();
                lsucc = false;
            }
            return lsucc;
        }

        public bool load(Stream _stream)
        {
            m_header.reset();
            m_images.Clear();
            m_images_pool.Clear();
            m_streams.Clear();
            m_resolution = new Size(0, 0);

            try
            {
                long stream_pos = _stream.Position;
                m_header.load(_stream);                
                // Header offsets are relative to where the header began, so the start position is
                // added.
                _stream.Seek(stream_pos + m_header.m_offset_lists, SeekOrigin.Begin);
                byte[] larr = new byte[m_header.m_number_phases * 8];
               

                _stream.Read(larr, 0, larr.Length);
                MemoryStream ms = new MemoryStream(larr);
                ms.Seek(0, SeekOrigin.Begin);
                List<long> list_positions = new List<long>();

                BinaryReader binread = new BinaryReader(ms);
                for (int i = 0; i < Phases; ++i)
                {
                    list_positions.Add(binread.ReadInt64());                    
                }
                // The table's own offset closes the last phase, since phase blocks lie before the
                // table. For three phases at 32, 1000 and 2500 with the table at 4000, the block
                // sizes are 968, 1500 and 1500.
                list_positions.Add(m_header.m_offset_lists);

                for (int i = 0; i < Phases; ++i)
                {
                    long lsize = list_positions[i + 1] - list_positions[i];

                    byte[] list_arr = new byte[lsize];

                    _stream.Seek((int)(list_positions[i] + stream_pos), SeekOrigin.Begin);
                    _stream.Read(list_arr, 0, (int)lsize);

                    m_streams.Add(i, list_arr);
                }

                // Decoding phase 0 checks that the data is a readable image and fixes Dimensions;
                // failing here also makes load return false.
                decodeImage(0);
            }
            catch (Exception)
            {
                // Phases becomes 0, but blocks already read stay in m_streams until the next load.
                m_header.reset();
                return false;
            }
            return true;
        }

        /// <summary>
        /// A cached image is returned and its index moved to the end of m_images_pool, so the
        /// pool's front holds the least recently used index. An unknown index throws
        /// KeyNotFoundException.
        /// </summary>
        public Image decodeImage(int _ix)
        {
            Image ret;
            lock (m_lock_object)
            {
                if (!m_images.TryGetValue(_ix, out ret))
                {
                    // The MemoryStream stays open because a Bitmap built from a stream needs that
                    // stream for the image's lifetime.
                    ret = new Bitmap(new MemoryStream(m_streams[_ix]));

                    // At most one image is evicted per call, and only once the resolution is known
                    // and the pool has reached calcPoolSize.
                    if (m_resolution.Width != 0 && m_images_pool.Count != 0 && m_images_pool.Count >= calcPoolSize())
                    {
                        m_images.Remove(m_images_pool[0]);
                        m_images_pool.RemoveAt(0);
                    }

                    // Only the first decoded image sets the dimensions; later phases of another
                    // size do not change them.
                    if (m_resolution.Width == 0 || m_resolution.Height == 0)
                    {
                        m_resolution = ret.Size;
                    }

                    m_images.Add(_ix, ret);
                    m_images_pool.Add(_ix);
                }
                else
                {
                    m_images_pool.Remove(_ix);
                    m_images_pool.Add(_ix);
                }
            }
            return ret;
        }

        /// <summary>
        /// Number of decoded images the cache may hold, at 4 bytes per pixel. A 100x50 image needs
        /// 20000 bytes, so a CacheSize of 100000 allows 5 images and 10000 still allows 1.
        /// </summary>
        int calcPoolSize()
        {
            if (m_cache_size == 0)
            {
                return Phases;
            }
            long lsize = m_resolution.Width * m_resolution.Height * 4;

            if (lsize == 0)
            {
                return 1;
            }
            return (int)Math.Max(1, (m_cache_size / lsize));
        }
    }
}
