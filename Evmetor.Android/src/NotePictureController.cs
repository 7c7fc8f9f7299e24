/*
 * Lets the driver write notes and take one damage photo for the selected vehicle, then sends them
 * to the server. The system camera app writes the photo to a temporary file whose path is kept in
 * shared preferences; when the camera returns, the file is decoded at reduced size and shown.
 * Saving decodes it again, caps it at 1024 by 1024, compresses it to JPEG and adds it with the
 * notes to TMSConnector.Pictures, which CrownWebService sends. The screen closes only when sending
 * succeeds. A lost vehicle selection is rebuilt from saved list positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Evmetor.Android.Model;
using Evmetor.Android.Utility;
using Android.Graphics;
using System.IO;
using Android.Provider;
using Java.IO;
using Android.Views.InputMethods;

namespace Evmetor.Android
{
    [Activity(Label = "Add Notes/Pictures", ConfigurationChanges=global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize, WindowSoftInputMode = SoftInput.StateVisible)]
    public class NotePictureController : BaseTMSActivity    
    {
        EditText notes;
        Button button;
        ImageView damageImage;
        Bitmap img;
        string tmpImageFile;
        /// <summary>
        /// tmpImage is set only once a capture file exists, so the save action decodes the photo
        /// again only after the camera was started.
        /// </summary>
        Java.IO.File tmpImage;
        /// <summary>
        /// Upper bounds for the saved picture: larger photos are shrunk to fit, and saving without
        /// a photo makes a blank bitmap of exactly this size.
        /// </summary>
        const int MAX_WIDTH = 1024;
        const int MAX_HEIGHT = 1024;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.SubmitPictures);
            
            LoadSelectedVehicle();

            notes = FindViewById<EditText>(Resource.Id.notes);
            damageImage = FindViewById<ImageView>(Resource.Id.damageImage);
            button = FindViewById<Button>(Resource.Id.takeImageBtn);
            button.Click += TakeImage_Click;

            //show keyboard on launch
            InputMethodManager inputMethodManager =(InputMethodManager)GetSystemService(Context.InputMethodService);
            inputMethodManager.ShowSoftInput(notes, ShowFlags.Implicit);
            
            // The picture list is emptied when the screen opens, so it holds only pictures saved
            // during this visit.
            TMSConnector.Pictures?.Clear();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // LoadSelectedVehicle does nothing while a vehicle is selected, so this only rebuilds
            // the selection when it has become null.
            LoadSelectedVehicle();
        }

        void TakeImage_Click(object sender, System.EventArgs e)
        {
            if (PackageManager.HasSystemFeature(PackageManager.FeatureCamera))
            {
                Intent intent = new Intent(MediaStore.ActionImageCapture);

                // The photo goes to the shared Pictures folder so that the camera app, a separate
                // app, can write the file named in ExtraOutput.
                Java.IO.File imageDir = global::Android.OS.Environment.GetExternalStoragePublicDirectory(global::Android.OS.Environment.DirectoryPictures);

                try
                {
                    tmpImage = Java.IO.File.CreateTempFile(System.Guid.NewGuid().ToString(), ".jpg", imageDir);              
                    tmpImageFile = tmpImage.AbsolutePath;
                    
                    SharedPreferenceHelper sharedPreferenceHelper = new SharedPreferenceHelper(this);
                    // The path is kept in preferences as well as in the fields; OnActivityResult
                    // and the save action both read it from there.
                    sharedPreferenceHelper.Add("IMAGE_PATH",tmpImage.AbsolutePath);


                    intent.PutExtra(MediaStore.ExtraOutput, global::Android.Net.Uri.FromFile(tmpImage));

                    // Request code 0 is the only one OnActivityResult accepts.
                    StartActivityForResult(intent, 0);
                }
                catch (Java.IO.IOException)
                {
                    Toast.MakeText(this, "Unable to create file on your device", ToastLength.Long).Show();
                }                
            }
            else
            {
                UIHelper.ShowAlertDialog(this, 
                    "No Camera",
                    "Your device does not have a camera. No pictures can be added.",
                    "OK",null,false);
            }            
        }

        protected override void OnActivityResult(int requestCode, global::Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A cancelled capture, or any other request, leaves the current image as it is.
            if (resultCode != Result.Ok || requestCode != 0)
            {
                return;
            }

            float width;
            float height;
            SharedPreferenceHelper sharedPreferenceHelper = new SharedPreferenceHelper(this);
            processImage(sharedPreferenceHelper.GetString("IMAGE_PATH"), out width, out height);            
            // ScaleBitmap sets the shown bitmap to exactly these width and height values, whatever
            // the photo's own proportions.
            damageImage.SetImageBitmap(ScaleBitmap(img, width, height));
        }

        void processImage(string path, out float widthInDp, out float heightInDp)
        {
            DisplayMetrics displayMetrics = Resources.DisplayMetrics;

            //screen size in Dp            
            widthInDp = ConvertPixelsToDp(displayMetrics.WidthPixels) * (0.8f);
            // For a 1080 by 1920 pixel screen at density 3, this gives 288 by 512 dp.
            heightInDp = ConvertPixelsToDp(displayMetrics.HeightPixels) * (0.8f);


            //Loads the image path            
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InJustDecodeBounds = true;
            // With InJustDecodeBounds set, this call only fills OutWidth and OutHeight and returns
            // no bitmap, so the full photo is not loaded here.
            BitmapFactory.DecodeFile(path, options);

            //Image width and height            
            int imageWidth = options.OutWidth;
            int imageHeight = options.OutHeight;
            //set scale            
            int scale = Math.Min(imageWidth / (int)widthInDp, imageHeight / (int)heightInDp);
            options.InJustDecodeBounds = false;
            // The image is decoded at the computed scale, about the size it is shown at, rather
            // than at full resolution.
            options.InSampleSize = scale;
            options.InPurgeable = true;
            // Each decode replaces img, so the save action works on the latest file at the saved
            // path.
            img = BitmapFactory.DecodeFile(path, options);

        }

        private void LoadSelectedVehicle()
        {
            if (TMSConnector.SelectedVehicle == null)
            {
                Log.Debug("TMSLogger", "In VINDetailController InitializeVehicle()");
                // The loads are fetched synchronously so that the positions saved in preferences
                // can be applied right away.
                TMSConnector.getLoadsSync(this);
                SharedPreferenceHelper sharedPreferenceHelper = new SharedPreferenceHelper(this);
                // The saved position indexes the freshly fetched list directly.
                TMSConnector.SelectedLoad = TMSConnector.DriverLoads[sharedPreferenceHelper.GetInt("SelectedLoadPosition")];
                TMSConnector.setSelectedLoad();
                // The saved position counts in the list as the load screen shows it, sorted by status.
                TMSConnector.SelectedLoad.VehiclesOnLoad = TMSConnector.SelectedLoad.VehiclesOnLoad?.OrderBy(V => V.Status).ToList();
                TMSConnector.SelectedVehicle = TMSConnector.SelectedLoad.VehiclesOnLoad[sharedPreferenceHelper.GetInt("SelectedVehiclePosition")];
            }
        }

        int ConvertPixelsToDp(float pixelValue)
        {
            // Divides by density: 1080 pixels at density 3 is 360 dp, and the cast drops any
            // fraction.
            int dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
            return dp;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.TakePicture, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;
            if (itemId == Resource.Id.action_save)
            {
                // Add our Picture to our list of elements that we will send to the server.
                if (TMSConnector.Pictures == null)
                {
                    TMSConnector.Pictures = new List<VehicleDamageImageInformation>();
                }

                Bitmap.Config conf = Bitmap.Config.Argb8888; 
                if(tmpImage != null)
                {
                    float widthInDp;
                    float heightInDp;
                    SharedPreferenceHelper sharedPreferenceHelper = new SharedPreferenceHelper(this);
                    processImage(sharedPreferenceHelper.GetString("IMAGE_PATH"), out widthInDp, out heightInDp);
                }
                    
                // Without a photo, a blank 1024 by 1024 image is sent; with one, MaxResizeBitmap
                // shrinks it to fit within that size.
                img =  img == null ?  Bitmap.CreateBitmap(MAX_WIDTH, MAX_HEIGHT, conf) : MaxResizeBitmap(img, MAX_WIDTH, MAX_HEIGHT);

                MemoryStream PictureByteStream = new MemoryStream();
                // Quality 100 keeps the most detail in the JPEG bytes that become the picture's
                // Image.
                img.Compress(Bitmap.CompressFormat.Jpeg, 100, PictureByteStream);

                if (TMSConnector.SelectedVehicle == null)
                    LoadSelectedVehicle(); 

                // The name joins the VIN and the local capture time on a 24-hour clock, so two
                // saves in the same second for one VIN get the same name.
                TMSConnector.Pictures.Add(new VehicleDamageImageInformation{
                    Name = string.Format("{0}_{1}", 
                                        TMSConnector.SelectedVehicle.VIN,DateTime.Now.ToString("M_d_yyy_H_mm_ss")), 
                    Note = notes.Text,
                    Image = PictureByteStream.ToArray()});

                SendVehicleDamageImagesToServer();
            }
            return base.OnOptionsItemSelected(item);
        }

        bool SendVehicleDamageImagesToServer()
        {
            var isSuccess = false;
            
            // The first action is the work behind the progress bar and the second reacts to its
            // result. Success closes the screen; failure shows an error dialog and keeps the
            // screen open with the notes and photo, so the user can save again.
            UIHelper.ShowProgressBar(this, "Saving", "saving damage notes and pictures",
                () => { isSuccess = new CrownWebService(this).SendVehicleDamageImagesToServerSync(); },
                () => {                     
                    if (isSuccess) 
                    {    
                        Finish();
                    }
                    else 
                    {                        
                        UIHelper.ShowAlertDialog(this,
                                                 "Error", 
                                                 "Unable to send image",
                                                 "OK",null,false);
                    }            
                });
            
            return isSuccess;
        }



        public static Bitmap ScaleBitmap(Bitmap bitmapToScale, float newWidth, float newHeight)
        {
            // A null input gives null, so a failed decode passes through here without a throw.
            if (bitmapToScale == null)
            {
                return null;
            }

            //get the original width and height
            int width = bitmapToScale.Width;
            // The x and y factors are separate: scaling 2000 by 1000 to 500 by 500 uses 0.25 and
            // 0.5, so the result is stretched to the new size. The final true asks for filtering
            // while scaling.
            int height = bitmapToScale.Height;

            // create a matrix for the manipulation            
            Matrix matrix = new Matrix();
            //resize the bit map            
            matrix.PostScale(newWidth / width, newHeight / height);
            //recreate the new bitmap and set it back            
            return Bitmap.CreateBitmap(bitmapToScale, 0, 0, bitmapToScale.Width, bitmapToScale.Height, matrix, true);
        }


        public static Bitmap MaxResizeBitmap(Bitmap sourceImage, float maxWidth, float maxHeight)
        {
            // The smaller ratio is used: for a 4000 by 2000 image and a 1024 limit, ratio is
            // 0.256, giving 1024 by 512, so neither side stays above the limit.
            float ratio = Math.Min(maxWidth / sourceImage.Width, maxHeight / sourceImage.Height);

            // A ratio above 1 means the image already fits, so it is returned as is and never
            // enlarged. A ratio of exactly 1 still goes through ScaleBitmap and yields a same-size
            // copy.
            if (ratio > 1)
                return sourceImage;

            float width = ratio * sourceImage.Width;
            float height = ratio * sourceImage.Height;

            return ScaleBitmap(sourceImage, width, height);
        }



    }
}
