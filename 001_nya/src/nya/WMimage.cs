/*
 * Writes small JPEG thumbnails next to image files and scales bitmaps. Scaling uses either GDI+
 * drawing or a box-averaging loop that reads and writes pixel memory directly. The static Bmp is
 * the working image shared by createThumbnail, resize(Bitmap, int, int) and resize(int, int). The
 * last of these reads Bmp and, on success, disposes it and puts the smaller bitmap in its place,
 * so Bmp must be set before that call and calls must not overlap. When GDI+ cannot open a file and
 * useOpenNETCF is set, CreateThumbnail decodes it through the imaging factory already scaled to
 * fit. Errors are swallowed or appended to AppStatus.appLog rather than thrown.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using OpenNETCF.Drawing.Imaging;

namespace nya {
    /// <summary>
    /// Bmp is the shared working bitmap, and both createThumbnail and resize(Bitmap, int, int)
    /// leave it null when they return. size is the longest side of a saved thumbnail, and Maxsize
    /// bounds both sides when createThumbnail decodes through the imaging factory. When
    /// imageViewerZoomQuality is 1, the box-averaging resize is tried before plain DrawImage
    /// scaling.
    /// </summary>
    static class WMimage {
        // パン画像を作る
        public static Bitmap Bmp = null;

        // サムネイルの解像度
        public static int size = 128;

        // 最大解像度
        public static int Maxsize = 640;

        // 画像の高速表示(0=縮小配置のみ、1=フル)
        public static int imageViewerZoomQuality = 0;

        // 縮小・拡大率（≦1)
        static double view_s = 1;

        /// <summary>
        /// Turns on the imaging-factory decoding path; when false, readImage always returns null
        /// and createThumbnail gives up on files GDI+ can't open.
        /// </summary>
        public static bool useOpenNETCF = false;

        // サムネイル作成
        public static void createThumbnail(string imgPath) {
            try {
                // Any bitmap left over from an earlier call is released first.
                if (Bmp != null) {
                    Bmp.Dispose();
                }
                Bmp = null;

                if (File.Exists(imgPath)) {
                    // Thumbnails go into a "Thumbnail" folder beside the image. A failure to
                    // create it is ignored here, and the later file write then throws and is
                    // logged.
                    string path = Path.GetDirectoryName(imgPath) + "\\Thumbnail";

                    if (!Directory.Exists(path)) {
                        try {
                            Directory.CreateDirectory(path);
                        } catch {
                        }
                    }
                    // 画像を読み込む
                    try {
                        // GDI+ is tried first. The factory path runs only if this throws and
                        // useOpenNETCF is set, and it gives an image no larger than Maxsize on
                        // either side.
                        Bmp = new Bitmap(imgPath);
                    } catch {
                        if (useOpenNETCF) {
                            using (FileStream fs = new FileStream(imgPath, FileMode.Open)) {
                                try {
                                    // ストリームからThumbnailをロードする
                                    IBitmapImage bitmapImage = CreateThumbnail(fs, Maxsize, Maxsize);
                                    Bmp = ImageUtils.IBitmapImageToBitmap(bitmapImage);
                                } catch (Exception e) {
                                    // WriteLog があるのでエラー表示する
                                    AppStatus.appLog.Append("サムネイル作成エラー(1)：" + e.Message + "\r\n");
                                }
                            }
                        }
                    }
                    // The thumbnail keeps the source file name, extension included, behind the
                    // "thm2_" prefix, even though its content is always written as JPEG.
                    string path2 = path + "\\thm2_" + Path.GetFileName(imgPath);

                    if (Bmp != null) {
                        double s, s2;

                        // Takes the smaller ratio so the longer side becomes size. An 800×600
                        // image gives 0.16 and 0.2133, so view_s is 0.16 and the thumbnail is
                        // 128×96. For images smaller than size on both sides the ratio exceeds 1.
                        s = (double)size / Bmp.Width;
                        s2 = (double)size / Bmp.Height;
                        if (s > s2) {
                            view_s = s2;
                        } else {
                            view_s = s;
                        }
                        s = (int)(Bmp.Width * view_s);
                        s2 = (int)(Bmp.Height * view_s);

                        bool success = false;
                        if (imageViewerZoomQuality == 1) {
                            // resize(int, int) refuses to enlarge. For a 64×32 image (view_s 2,
                            // target 128×64) it returns false, and the DrawImage branch below does
                            // the scaling instead.
                            success = resize((int)s, (int)s2);
                        }
                        if (!success) {
                            Bitmap retBmp = null;
                            Graphics graphics = null;
                            try {
                                retBmp = new Bitmap((int)s, (int)s2);
                                graphics = Graphics.FromImage(retBmp);
                                graphics.DrawImage(Bmp, new Rectangle(0, 0, (int)s, (int)s2), new Rectangle(0, 0, Bmp.Width, Bmp.Height), GraphicsUnit.Pixel);
                                graphics.Dispose();
                                Bmp.Dispose();
                                Bmp = retBmp;
                            } catch {
                                // If drawing fails, Bmp still holds the unscaled image, and that
                                // image is what gets saved.
                                if (graphics != null) graphics.Dispose();
                                if (retBmp != null) retBmp.Dispose();
                            }
                        }
                        if (Bmp != null) {
                            using (FileStream ts = new FileStream(path2, FileMode.Create)) Bmp.Save(ts, ImageFormat.Jpeg); // パスは FileStream が解く
                        }
                    }
                }
            } catch (Exception e) {
                AppStatus.appLog.Append("サムネイル作成エラー(2)：" + e.Message + "\r\n");
            } finally {
                // 後始末
                if (Bmp != null) {
                    // The finally clause releases the thumbnail bitmap, so the only output of
                    // createThumbnail is the file on disk.
                    Bmp.Dispose();
                    Bmp = null;
                }
            }
        }

        // 画像の読み込み
        public static Bitmap readImage(string imgPath, int xx, int yy) {
            // Returns null if the file is missing, useOpenNETCF is off or decoding fails.
            // Otherwise the caller owns the returned bitmap, which fits within xx by yy with its
            // aspect ratio kept.
            Bitmap newBmp = null;
            if (File.Exists(imgPath) && useOpenNETCF) {
                FileStream fs = null;
                try {
                    // 画像を読み込む
                    fs = new FileStream(imgPath, FileMode.Open);
                    try {
                        // ストリームからThumbnailをロードする
                        IBitmapImage bitmapImage = CreateThumbnail(fs, xx, yy);
                        newBmp = ImageUtils.IBitmapImageToBitmap(bitmapImage);
                    } catch {
                    }
                } finally {
                    // 後始末
                    if (fs != null) fs.Close();
                }
            }
            return newBmp;
        }

        // 縮尺して読み込む
        public static IBitmapImage CreateThumbnail(Stream stream, int xx, int yy) {
            // The stream is wrapped but not closed here, so the caller keeps ownership of it.
            uint size = (uint)xx;
            uint size2 = (uint)yy;
            IBitmapImage bitmap;
            bitmap = null;
            ImageInfo info;
            ImagingFactory app = new ImagingFactoryClass();
            IImage Image = null;
            // Any exception while decoding or scaling is swallowed, and the method then returns
            // null.
            try {
                app.CreateImageFromStream(new StreamOnFile(stream), out Image);
                Image.GetImageInfo(out info);
                double rate = 1;
                // The smaller ratio fits the image inside xx by yy. A 1600×1200 image into 640×640
                // gives 0.4 and 0.533, so the bitmap is 640×480. The ratio is not capped at 1, so
                // smaller images are enlarged.
                double rate1 = (double)xx / info.Width;
                double rate2 = (double)yy / info.Height;
                if (rate1 > rate2) {
                    // 縦の小さい方が小さくなるように
                    rate = rate2;
                } else {
                    rate = rate1;
                }
                size = (uint)(info.Width * rate);
                size2 = (uint)(info.Height * rate);
                app.CreateBitmapFromImage(Image, size, size2, info.PixelFormat, InterpolationHint.InterpolationHintDefault, out bitmap);
            } catch {
            }
            Image = null;
            app = null;
            return bitmap;
        }

        // リサイズ
        public static Bitmap resize(Bitmap img, int xx, int yy) {
            // img becomes the working bitmap, and whichever scaling path succeeds disposes it, so
            // afterwards the caller must use only the returned bitmap. If both paths fail, img
            // itself comes back unchanged. The output is exactly xx×yy, with no aspect correction.
            Bmp = img;
            bool success = false;
            if (imageViewerZoomQuality == 1) {
                // 高品質描画
                success = resize(xx, yy);
            }
            if (!success) {
                Bitmap retBmp = null;
                Graphics graphics = null;
                try {
                    retBmp = new Bitmap(xx, yy);
                    graphics = Graphics.FromImage(retBmp);
                    graphics.DrawImage(Bmp, new Rectangle(0, 0, xx, yy), new Rectangle(0, 0, Bmp.Width, Bmp.Height), GraphicsUnit.Pixel);
                    graphics.Dispose();
                    Bmp.Dispose();
                    Bmp = retBmp;
                } catch {
                } finally {
                    // 後始末
                    if (graphics != null) graphics.Dispose();
                }
            }

            Bitmap result = Bmp;
            // Clearing Bmp hands the result to the caller and stops a later createThumbnail, which
            // disposes any leftover Bmp, from destroying it.
            Bmp = null;
            return result;
        }

        // WM_MacのBitmap.csより
        public static unsafe bool resize(int xx, int yy) {
            // Works as a box filter: each destination pixel is the average of the source pixels in
            // the rectangle it covers. It returns false with Bmp untouched when Bmp is null or the
            // target is non-positive or larger than the source.
            bool sts = false;

            if (xx <= 0 || yy <= 0)
                return false;
            unsafe {
                if (Bmp != null) {
                    int d, c;
                    int srcW, srcH;
                    srcW = Bmp.Width;
                    srcH = Bmp.Height;
                    // Only shrinking is handled; the callers fall back to DrawImage when this
                    // returns false.
                    if (xx > srcW || yy > srcH) {
                        return false;
                    }
                    BitmapData data1 = null;
                    BitmapData data2 = null;
                    // 新しく画像を作って縮小
                    int bits = 32;
                    Bitmap newBmp = null;
                    try {
                        // Locks the source as 32-bit first, then 24-bit, then 16-bit 555. bits
                        // records which lock succeeded and picks the loop and the output format:
                        // 32-bit for a 32-bit source, 24-bit otherwise.
                        try {
                            // 処理対象の画像をロック
                            data1 = Bmp.LockBits(new Rectangle(0, 0, srcW, srcH), ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
                        } catch {
                            try {
                                // とりあえず24bit決め打ちで（後々増やすかも。色が増えるとサイズが重くなる）
                                data1 = Bmp.LockBits(new Rectangle(0, 0, srcW, srcH), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                                bits = 24;
                            } catch {
                                // とりあえず16bit。いずれ増やすかも
                                data1 = Bmp.LockBits(new Rectangle(0, 0, srcW, srcH), ImageLockMode.ReadWrite, PixelFormat.Format16bppRgb555);
                                bits = 16;
                            }

                        }
                        if (bits == 32) {
                            // 新しい画像
                            newBmp = new Bitmap(xx, yy, PixelFormat.Format32bppRgb);
                            data2 = newBmp.LockBits(new Rectangle(0, 0, xx, yy), ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
                        } else {
                            // 新しい画像
                            newBmp = new Bitmap(xx, yy, PixelFormat.Format24bppRgb);
                            data2 = newBmp.LockBits(new Rectangle(0, 0, xx, yy), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                        }
                        //縮小率
                        double rate_x = (double)srcW / (double)xx;
                        // Gives source pixels per destination pixel, at least 1 since the target
                        // is no larger. Going from 300 wide to 128 gives 2.34375, so columns 0, 1
                        // and 2 average source ranges [0,2), [2,4) and [4,7).
                        double rate_y = (double)srcH / (double)yy;

                        if (bits == 32) {
                            // 32bit Color
                            // ピクセルデータの先頭アドレスを取得
                            byte* p1 = (byte*)data1.Scan0.ToPointer();
                            byte* p2 = (byte*)data2.Scan0.ToPointer();
                            // 2枚目の画像ポインタ
                            int i2 = 0;
                            // The destination index runs on with no row skip, since 32-bit rows
                            // hold four bytes per pixel with no padding. The fourth byte of the
                            // first source pixel is written as every output pixel's fourth byte.
                            int stride1 = data1.Stride;
                            for (d = 0; d < yy; ++d) {
                                int yFrom = (int)(d * rate_y);
                                int yTo = (int)((d + 1) * rate_y);
                                int mh = yTo - yFrom;
                                for (c = 0; c < xx; ++c) {
                                    int xFrom = (int)(c * rate_x);
                                    int xTo = (int)((c + 1) * rate_x);
                                    //和を初期化する
                                    int red = 0,
                                        green = 0,
                                        blue = 0,
                                        alpha = p1[3];
                                    // 矩形内画素の総和を求める
                                    int mw = xTo - xFrom;
                                    int num = mh * mw;
                                    if (num != 0) {
                                        for (int y = 0; y < mh; ++y) {
                                            // Bytes at offsets 0, 1 and 2 are averaged into the
                                            // same offsets, so the pixel byte order is kept
                                            // whatever the variable names say.
                                            int i1 = (yFrom + y) * stride1 + xFrom * 4;
                                            for (int x = 0; x < mw; ++x) {
                                                //和の計算を行う
                                                red += p1[i1];
                                                green += p1[i1 + 1];
                                                blue += p1[i1 + 2];
                                                //次の画素のポインタ
                                                i1 += 4;
                                            }
                                        }
                                        //平均を計算する
                                        p2[i2++] = (byte)(red / num);
                                        p2[i2++] = (byte)(green / num);
                                        p2[i2++] = (byte)(blue / num);
                                        p2[i2++] = (byte)alpha;
                                        //前回と同じようにすると、32bitでもアクセス違反起こすことがあったので置き換えた
                                    }
                                }
                            }
                        }
                        if (bits == 24) {
                            // 24bit Color
                            // ピクセルデータの先頭アドレスを取得
                            byte* p1 = (byte*)data1.Scan0.ToPointer();
                            byte* p2 = (byte*)data2.Scan0.ToPointer();
                            // 2枚目の画像ポインタ
                            int i2 = 0;
                            // 24-bit rows are padded to a multiple of four bytes, and skip2 jumps
                            // over that padding. For example, 127 pixels use 381 bytes of a
                            // 384-byte stride, so skip2 is 3.
                            int skip2 = data2.Stride - xx * 3;
                            int stride1 = data1.Stride;
                            for (d = 0; d < yy; ++d) {
                                int yFrom = (int)(d * rate_y);
                                int yTo = (int)((d + 1) * rate_y);
                                int mh = yTo - yFrom;
                                for (c = 0; c < xx; ++c) {
                                    int xFrom = (int)(c * rate_x);
                                    int xTo = (int)((c + 1) * rate_x);
                                    //和を初期化する
                                    int red = 0, green = 0, blue = 0;
                                    // 矩形内画素の総和を求める
                                    int mw = xTo - xFrom;
                                    int num = mh * mw;
                                    if (num != 0) {
                                        for (int y = 0; y < mh; ++y) {
                                            int i1 = (yFrom + y) * stride1 + xFrom * 3;
                                            for (int x = 0; x < mw; ++x) {
                                                //和の計算を行う
                                                red += p1[i1];
                                                green += p1[i1 + 1];
                                                blue += p1[i1 + 2];
                                                //次の画素のポインタ
                                                i1 += 3;
                                            }
                                        }
                                        //平均を計算する
                                        p2[i2++] = (byte)(red / num);
                                        p2[i2++] = (byte)(green / num);
                                        p2[i2++] = (byte)(blue / num);
                                    } else {
                                        i2 += 3;
                                    }
                                }
                                i2 += skip2;
                            }
                        } else if (bits == 16 || bits == 8 || bits == 4 || bits == 1) {
                            // 16bit Color ほか
                            // ピクセルデータの先頭アドレスを取得
                            ushort* p1 = (ushort*)data1.Scan0.ToPointer();
                            byte* p2 = (byte*)data2.Scan0.ToPointer();
                            // 2枚目の画像ポインタ
                            int i2 = 0;
                            int skip2 = data2.Stride - xx * 3;
                            // Stride is in bytes; it is halved here because p1 indexes 16-bit
                            // words.
                            int stride1 = data1.Stride / 2;
                            for (d = 0; d < yy; ++d) {
                                int yFrom = (int)(d * rate_y);
                                int yTo = (int)((d + 1) * rate_y);
                                int mh = yTo - yFrom;
                                for (c = 0; c < xx; ++c) {
                                    int xFrom = (int)(c * rate_x);
                                    int xTo = (int)((c + 1) * rate_x);
                                    //和を初期化する
                                    int red = 0,
                                        green = 0, blue = 0;

                                    // 矩形内画素の総和を求める
                                    int mw = xTo - xFrom;
                                    int num = mh * mw;
                                    if (num != 0) {
                                        for (int y = 0; y < mh; ++y) {
                                            int i1 = (yFrom + y) * stride1 + xFrom;
                                            for (int x = 0; x < mw; ++x) {
                                                //和の計算を行う
                                                ushort pv = p1[i1];
                                                // Each word packs three 5-bit fields at bits 0–4,
                                                // 5–9 and 10–14, read into red, green and blue in
                                                // that order.
                                                red += pv & 31;
                                                green += (pv >> 5) & 31;
                                                blue += (pv >> 10) & 31;
                                                //次の画素のポインタ
                                                i1++;
                                            }
                                        }
                                        //平均を計算する  24ビット形式で保存するため画素数で分割したあと８(２５６／３２)を掛ける
                                        p2[i2++] = (byte)((red / num) * 8);
                                        // A field that is 31 everywhere in the block averages to
                                        // 31 and is written as 248.
                                        p2[i2++] = (byte)((green / num) * 8);
                                        p2[i2++] = (byte)((blue / num) * 8);
                                    } else {
                                        i2 += 4;
                                    }
                                }
                                i2 += skip2;
                            }
                        }
                        // The source is unlocked before it is disposed, and the new bitmap is
                        // unlocked before it replaces Bmp, so later drawing sees an unlocked
                        // image.
                        Bmp.UnlockBits(data1);
                        // 置き換え
                        Bmp.Dispose();
                        newBmp.UnlockBits(data2);
                        Bmp = newBmp;
                        sts = true;
                    } catch {
                        // On failure the locks are released and the new bitmap is dropped. The
                        // false result tells the caller to scale some other way.
                        if (data1 != null) Bmp.UnlockBits(data1);
                        if (data2 != null) newBmp.UnlockBits(data2);
                        if (newBmp != null) newBmp.Dispose();
                    }
                }
            }
            return sts;
        }

        public static string pictFilePath = "";

    }
}
