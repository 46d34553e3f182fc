// Stand-in for the PDF service: the rpcs of service PdfService (pdfService.proto), done with PDFBox.
package com.so.pdfService;

import com.google.protobuf.ByteString;
import io.grpc.Status;
import io.grpc.stub.StreamObserver;
import java.awt.image.BufferedImage;
import java.io.ByteArrayOutputStream;
import java.io.File;
import java.io.IOException;
import java.io.InputStream;
import java.nio.file.Files;
import java.nio.file.StandardCopyOption;
import java.security.MessageDigest;
import java.util.ArrayList;
import java.util.Arrays;
import java.util.Calendar;
import java.util.Collections;
import java.util.IdentityHashMap;
import java.util.List;
import java.util.Map;
import java.util.Set;
import java.util.TimeZone;
import java.util.concurrent.ConcurrentHashMap;
import java.util.function.BiFunction;
import java.util.function.IntFunction;
import java.util.logging.Level;
import javax.imageio.ImageIO;
import org.apache.pdfbox.cos.COSArray;
import org.apache.pdfbox.cos.COSBase;
import org.apache.pdfbox.cos.COSDictionary;
import org.apache.pdfbox.cos.COSName;
import org.apache.pdfbox.cos.COSObject;
import org.apache.pdfbox.cos.COSUpdateInfo;
import org.apache.pdfbox.io.IOUtils;
import org.apache.pdfbox.pdmodel.PDDocument;
import org.apache.pdfbox.pdmodel.PDPage;
import org.apache.pdfbox.pdmodel.PDPageContentStream;
import org.apache.pdfbox.pdmodel.PDPageContentStream.AppendMode;
import org.apache.pdfbox.pdmodel.PDResources;
import org.apache.pdfbox.pdmodel.common.PDRectangle;
import org.apache.pdfbox.pdmodel.graphics.image.PDImageXObject;
import org.apache.pdfbox.pdmodel.interactive.annotation.PDAnnotation;
import org.apache.pdfbox.pdmodel.interactive.annotation.PDAnnotationWidget;
import org.apache.pdfbox.pdmodel.interactive.annotation.PDAppearanceDictionary;
import org.apache.pdfbox.pdmodel.interactive.annotation.PDAppearanceStream;
import org.apache.pdfbox.pdmodel.interactive.digitalsignature.ExternalSigningSupport;
import org.apache.pdfbox.pdmodel.interactive.digitalsignature.PDSignature;
import org.apache.pdfbox.pdmodel.interactive.digitalsignature.SignatureOptions;
import org.apache.pdfbox.pdmodel.interactive.form.PDAcroForm;
import org.apache.pdfbox.pdmodel.interactive.form.PDField;
import org.apache.pdfbox.pdmodel.interactive.form.PDSignatureField;
import org.apache.pdfbox.rendering.ImageType;
import org.apache.pdfbox.rendering.PDFRenderer;
import org.apache.pdfbox.text.PDFTextStripper;
import org.apache.pdfbox.text.TextPosition;

/**
 * One PDF document per client id. Pages are 0-based; positions are in points with the origin at
 * the top-left corner of the page's crop box. Failures of rpcs whose reply error the client
 * ignores are gRPC errors; the others answer with an error code of the client's Error enum.
 */
final class PdfServiceImpl extends PdfServiceGrpc.PdfServiceImplBase {
    static final int INVALID_ID = 1, INVALID_FIELD = 2, INVALID_SIGNATURE = 3, GENERAL = 5,
        INVALID_PAGE_NUMBER = 7, COULD_NOT_ADD_SIGNATURE_FIELD = 8, HAS_NO_SIGNATURE = 9;
    /** The print service that the print helper stands in for: the folder this variable names. */
    static final String PRINT_DIR = "PDF_PRINT_DIR", PRINTER = "Print folder";
    private static final int CHUNK = 65536;
    private final Map<ByteString, Doc> docs = new ConcurrentHashMap<>();
    private File printHelper;

    // ---- documents

    @Override
    public StreamObserver<LoadPdfRequest> loadPdf(StreamObserver<LoadPdfReply> reply) {
        return collect(reply, parts -> {
            Doc doc = new Doc(join(parts, LoadPdfRequest::getChunk));
            Doc old = docs.put(parts.get(0).getId(), doc);
            if (old != null)
                synchronized (old) { old.close(); }
            return LoadPdfReply.newBuilder().setOk(true).build();
        }, error -> LoadPdfReply.newBuilder().setError(error).build());
    }

    @Override
    public void downloadPdf(DownloadPdfRequest request, StreamObserver<DownloadPdfReply> reply) {
        run(reply, () -> chunks(reply, on(request.getId(), Doc::bytes),
            (count, chunk) -> DownloadPdfReply.newBuilder().setCount(count).setChunk(chunk).build()), null);
    }

    @Override
    public void free(FreeRequest request, StreamObserver<FreeReply> reply) {
        run(reply, () -> {
            Doc doc = docs.remove(request.getId());
            if (doc == null)
                throw new Fail(INVALID_ID);
            synchronized (doc) { doc.close(); }
            reply.onNext(FreeReply.getDefaultInstance());
        }, null);
    }

    @Override
    public void terminate(TerminateRequest request, StreamObserver<TerminateReply> reply) {
        Main.stop();
        run(reply, () -> reply.onNext(TerminateReply.getDefaultInstance()), null);
    }

    // ---- pages and text

    @Override
    public void renderPage(RenderPageRequest request, StreamObserver<RenderPageReply> reply) {
        run(reply, () -> {
            byte[] png = on(request.getId(), doc -> {
                page(doc.pdf, request.getPage());
                BufferedImage image = new PDFRenderer(doc.pdf).renderImageWithDPI(request.getPage(), request.getDpi(), ImageType.RGB);
                ByteArrayOutputStream out = new ByteArrayOutputStream();
                ImageIO.write(image, "png", out);
                return out.toByteArray();
            });
            chunks(reply, png, (count, chunk) -> RenderPageReply.newBuilder().setCount(count).setChunk(chunk).build());
        }, error -> RenderPageReply.newBuilder().setError(error).build());
    }

    @Override
    public void getNumberOfPages(GetNumberOfPagesRequest request, StreamObserver<GetNumberOfPagesReply> reply) {
        run(reply, () -> reply.onNext(GetNumberOfPagesReply.newBuilder()
            .setNumberOfPages(on(request.getId(), doc -> doc.pdf.getNumberOfPages())).build()), null);
    }

    @Override
    public void getPages(GetPagesRequest request, StreamObserver<GetPagesReply> reply) {
        run(reply, () -> reply.onNext(on(request.getId(), doc -> {
            GetPagesReply.Builder pages = GetPagesReply.newBuilder();
            for (PDPage page : doc.pdf.getPages())
                pages.addPages(Page.newBuilder().setWidth(page.getCropBox().getWidth()).setHeight(page.getCropBox().getHeight()));
            return pages.build();
        })), null);
    }

    @Override
    public void findText(FindTextRequest request, StreamObserver<FindTextReply> reply) {
        run(reply, () -> reply.onNext(on(request.getId(), doc -> {
            String wanted = fold(request.getText()).trim();
            FindTextReply.Builder found = FindTextReply.newBuilder();
            for (int page = 0; !wanted.isEmpty() && page < doc.pdf.getNumberOfPages(); page++) {
                Finder finder = new Finder(page);
                finder.getText(doc.pdf);
                String text = finder.text.toString();
                for (int at = text.indexOf(wanted); at >= 0; at = text.indexOf(wanted, at + wanted.length()))
                    found.addResults(FindTextResult.newBuilder().setPosition(finder.box(doc.pdf.getPage(page), at, wanted.length())));
            }
            return found.build();
        })), null);
    }

    @Override
    public void extractText(ExtractTextRequest request, StreamObserver<ExtractTextReply> reply) {
        run(reply, () -> on(request.getId(), doc -> {
            int start = request.getStart(), end = request.getEnd(), step = start <= end ? 1 : -1;
            page(doc.pdf, start);
            page(doc.pdf, end);
            PDFTextStripper stripper = new PDFTextStripper();
            stripper.setSortByPosition(request.getSortByPosition());
            for (int page = start; page != end + step; page += step) {
                stripper.setStartPage(page + 1);
                stripper.setEndPage(page + 1);
                reply.onNext(ExtractTextReply.newBuilder().setPage(page).setText(stripper.getText(doc.pdf)).build());
            }
            return null;
        }), error -> ExtractTextReply.newBuilder().setError(error).build());
    }

    // ---- form fields

    @Override
    public void getAcroForm(GetAcroFormRequest request, StreamObserver<GetAcroFormReply> reply) {
        run(reply, () -> reply.onNext(on(request.getId(), doc -> Forms.read(doc.pdf))), null);
    }

    @Override
    public void updateField(UpdateFieldRequest request, StreamObserver<UpdateFieldReply> reply) {
        run(reply, () -> reply.onNext(on(request.getId(), doc -> {
            Forms.update(field(doc.pdf, request.getField().getName()), request.getField());
            doc.dirty = true;
            return UpdateFieldReply.getDefaultInstance();
        })), null);
    }

    @Override
    public void addSignatureField(AddSignatureFieldRequest request, StreamObserver<AddSignatureFieldReply> reply) {
        run(reply, () -> reply.onNext(on(request.getId(), doc -> {
            PDDocument pdf = doc.pdf;
            PDAcroForm form = pdf.getDocumentCatalog().getAcroForm();
            if (form == null)
                pdf.getDocumentCatalog().setAcroForm(form = new PDAcroForm(pdf));
            if (form.getField(request.getFieldName()) != null)
                throw new Fail(COULD_NOT_ADD_SIGNATURE_FIELD);
            PDPage page = page(pdf, request.getPosition().getPage());
            PDSignatureField field = new PDSignatureField(form);
            field.setPartialName(request.getFieldName());
            PDAnnotationWidget widget = field.getWidgets().get(0);
            widget.setRectangle(rectangle(page, request.getPosition()));
            widget.setPage(page);
            widget.setPrinted(true);
            List<PDAnnotation> annotations = page.getAnnotations();
            annotations.add(widget);
            page.setAnnotations(annotations);
            List<PDField> fields = form.getFields();
            fields.add(field);
            form.setFields(fields);
            doc.dirty = true;
            return AddSignatureFieldReply.getDefaultInstance();
        })), null);
    }

    // ---- signatures

    /**
     * Reserves {@code size} bytes for the CMS in the field's new signature, shows the image in the
     * field, and answers the digest of the signature's ByteRange. The prepared revision stays
     * pending until SignDetached.
     */
    @Override
    public StreamObserver<PrepareSignatureRequest> prepareSignature(StreamObserver<PrepareSignatureReply> reply) {
        return collect(reply, parts -> on(parts.get(0).getId(), doc -> {
            PrepareSignatureRequest first = parts.get(0);
            doc.dropSigning();
            PDDocument pdf = PDDocument.load(doc.bytes());
            try {
                PDField found = field(pdf, first.getFieldName());
                if (!(found instanceof PDSignatureField))
                    throw new Fail(INVALID_FIELD);
                PDSignatureField field = (PDSignatureField) found;
                if (field.getSignature() != null)
                    throw new Fail(INVALID_SIGNATURE);
                PDSignature signature = new PDSignature();
                signature.setFilter(PDSignature.FILTER_ADOBE_PPKLITE);
                signature.setSubFilter(PDSignature.SUBFILTER_ADBE_PKCS7_DETACHED);
                SignatureInfo info = first.getSignatureInfo();
                signature.setName(info.getName());
                signature.setReason(info.getReason());
                signature.setLocation(info.getLocation());
                signature.setContactInfo(info.getContactInfo());
                Calendar time = Calendar.getInstance(TimeZone.getTimeZone("UTC"));
                if (info.getTime() > 0)
                    time.setTimeInMillis(info.getTime());
                signature.setSignDate(time);
                // PDFBox signs the field whose value is this signature.
                field.getCOSObject().setItem(COSName.V, signature);
                PDAnnotationWidget widget = field.getWidgets().get(0);
                PDRectangle area = widget.getRectangle();
                SignatureOptions options = new SignatureOptions();
                if (first.getSize() > 0)
                    options.setPreferredSignatureSize(first.getSize());
                pdf.addSignature(signature, options);
                // Without a visual template PDFBox empties the widget; it gets back its area, showing the image.
                if (area != null && area.getWidth() > 0 && area.getHeight() > 0) {
                    widget.setRectangle(area);
                    widget.setAppearance(imageAppearance(pdf, area, join(parts, PrepareSignatureRequest::getImageChunk)));
                    widget.getCOSObject().setNeedToBeUpdated(true);
                }
                ByteArrayOutputStream out = new ByteArrayOutputStream();
                ExternalSigningSupport external = pdf.saveIncrementalForExternalSigning(out);
                byte[] digest = MessageDigest.getInstance(first.getDigestAlgorithm())
                    .digest(IOUtils.toByteArray(external.getContent()));
                doc.signing = pdf;
                doc.external = external;
                doc.signed = out;
                return PrepareSignatureReply.newBuilder().setMessageDigest(ByteString.copyFrom(digest)).build();
            } catch (Exception e) {
                pdf.close();
                throw e;
            }
        }), null);
    }

    /** Embeds the detached CMS into the signature pending from PrepareSignature; the signed revision becomes the document. */
    @Override
    public StreamObserver<SignDetachedRequest> signDetached(StreamObserver<SignDetachedReply> reply) {
        return collect(reply, parts -> on(parts.get(0).getId(), doc -> {
            if (doc.external == null)
                throw new Fail(INVALID_SIGNATURE);
            doc.external.setSignature(join(parts, SignDetachedRequest::getCmsSignedDataChunk));
            byte[] signed = doc.signed.toByteArray();
            doc.dropSigning();
            doc.replace(signed);
            return SignDetachedReply.getDefaultInstance();
        }), null);
    }

    /** Answers the field's CMS and the digest of its ByteRange, hashed as the CMS's digest algorithm says. */
    @Override
    public void getSignature(GetSignatureRequest request, StreamObserver<GetSignatureReply> reply) {
        run(reply, () -> {
            byte[][] found = on(request.getId(), doc -> {
                byte[] bytes = doc.bytes();
                PDField field = field(doc.pdf, request.getFieldName());
                if (!(field instanceof PDSignatureField))
                    throw new Fail(INVALID_FIELD);
                PDSignature signature = ((PDSignatureField) field).getSignature();
                byte[] contents = signature == null ? new byte[0] : signature.getContents();
                if (contents.length < 2 || contents[0] != 0x30)
                    throw new Fail(HAS_NO_SIGNATURE);
                byte[] cms = Arrays.copyOf(contents, Der.end(contents, 0));
                byte[] digest = MessageDigest.getInstance(Der.digestAlgorithm(cms)).digest(signature.getSignedContent(bytes));
                return new byte[][] {cms, digest};
            });
            chunks(reply, found[0], (count, chunk) -> {
                GetSignatureReply.Builder part = GetSignatureReply.newBuilder().setCount(count).setCmsSignedData(chunk);
                return (count == 0 ? part.setMessageDigest(ByteString.copyFrom(found[1])) : part).build();
            });
        }, error -> GetSignatureReply.newBuilder().setError(error).build());
    }

    // ---- drawing and printing

    @Override
    public StreamObserver<DrawImageRequest> drawImage(StreamObserver<DrawImageReply> reply) {
        return collect(reply, parts -> on(parts.get(0).getId(), doc -> {
            Position position = parts.get(0).getPosition();
            PDPage page = page(doc.pdf, position.getPage());
            PDImageXObject image = PDImageXObject.createFromByteArray(doc.pdf, join(parts, DrawImageRequest::getImageChunk), "image");
            PDRectangle area = rectangle(page, position);
            try (PDPageContentStream content = new PDPageContentStream(doc.pdf, page, AppendMode.APPEND, true, true)) {
                content.drawImage(image, area.getLowerLeftX(), area.getLowerLeftY(), area.getWidth(), area.getHeight());
            }
            doc.dirty = true;
            return DrawImageReply.getDefaultInstance();
        }), error -> DrawImageReply.newBuilder().setError(error).build());
    }

    /** The print helper (print.sh from the jar), written once to a temporary file. */
    @Override
    public void printPath(PrintPathRequest request, StreamObserver<PrintPathReply> reply) {
        run(reply, () -> {
            synchronized (this) {
                if (printHelper == null) {
                    File helper = File.createTempFile("pdfService-print", ".sh");
                    helper.deleteOnExit();
                    try (InputStream script = Main.resource("print.sh")) {
                        Files.copy(script, helper.toPath(), StandardCopyOption.REPLACE_EXISTING);
                    }
                    if (!helper.setExecutable(true))
                        throw new IOException("Cannot make " + helper + " executable.");
                    printHelper = helper;
                }
            }
            reply.onNext(PrintPathReply.newBuilder().setPath(printHelper.getPath()).build());
        }, error -> PrintPathReply.newBuilder().setError(error).build());
    }

    /** The one stand-in printer, present while PDF_PRINT_DIR is set. */
    @Override
    public void printServices(PrintServicesRequest request, StreamObserver<PrintServicesReply> reply) {
        run(reply, () -> {
            PrintServicesReply.Builder names = PrintServicesReply.newBuilder();
            String folder = System.getenv(PRINT_DIR);
            if (folder != null && !folder.isEmpty())
                names.addNames(PRINTER);
            reply.onNext(names.build());
        }, error -> PrintServicesReply.newBuilder().setError(error).build());
    }

    // ---- helpers

    /** A loaded document: its bytes, the PDFBox document that the rpcs change, and a pending signature. */
    static final class Doc {
        byte[] bytes;
        PDDocument pdf;
        boolean dirty;
        PDDocument signing;
        ExternalSigningSupport external;
        ByteArrayOutputStream signed;

        Doc(byte[] bytes) throws IOException {
            this.bytes = bytes;
            pdf = PDDocument.load(bytes);
        }

        /**
         * The document with every change made so far: saved in full while it holds no signature,
         * and as an incremental update once it does, so that earlier signatures stay valid.
         */
        byte[] bytes() throws IOException {
            if (dirty) {
                ByteArrayOutputStream out = new ByteArrayOutputStream();
                if (pdf.getSignatureDictionaries().isEmpty())
                    pdf.save(out);
                else {
                    markForUpdate(pdf.getDocument().getTrailer(), Collections.newSetFromMap(new IdentityHashMap<>()));
                    pdf.saveIncremental(out);
                }
                replace(out.toByteArray());
            }
            return bytes;
        }

        void replace(byte[] bytes) throws IOException {
            PDDocument next = PDDocument.load(bytes);
            pdf.close();
            pdf = next;
            this.bytes = bytes;
            dirty = false;
        }

        void dropSigning() throws IOException {
            if (signing != null)
                signing.close();
            signing = null;
            external = null;
            signed = null;
        }

        void close() throws IOException {
            dropSigning();
            pdf.close();
        }

        /**
         * Marks every object reachable from the trailer, so that an incremental save writes all
         * changes; signature dictionaries stay as they are (PDFBox takes a rewritten one for a new signature).
         */
        private static void markForUpdate(COSBase object, Set<COSBase> seen) {
            COSBase actual = object instanceof COSObject ? ((COSObject) object).getObject() : object;
            if (actual == null || !seen.add(actual) || actual instanceof COSDictionary
                    && Arrays.asList(COSName.SIG, COSName.DOC_TIME_STAMP).contains(((COSDictionary) actual).getItem(COSName.TYPE)))
                return;
            if (object instanceof COSObject)
                ((COSObject) object).setNeedToBeUpdated(true);
            if (actual instanceof COSUpdateInfo)
                ((COSUpdateInfo) actual).setNeedToBeUpdated(true);
            if (actual instanceof COSDictionary)
                for (COSBase value : ((COSDictionary) actual).getValues())
                    markForUpdate(value, seen);
            else if (actual instanceof COSArray)
                for (COSBase value : (COSArray) actual)
                    markForUpdate(value, seen);
        }
    }

    /** An error code of the client's Error enum. */
    static final class Fail extends Exception {
        final int code;

        Fail(int code) {
            super("Error " + code);
            this.code = code;
        }
    }

    interface Work { void run() throws Exception; }

    interface DocWork<T> { T apply(Doc doc) throws Exception; }

    interface PartsWork<Q, R> { R apply(List<Q> parts) throws Exception; }

    private <T> T on(ByteString id, DocWork<T> work) throws Exception {
        Doc doc = docs.get(id);
        if (doc == null)
            throw new Fail(INVALID_ID);
        synchronized (doc) {
            return work.apply(doc);
        }
    }

    /** Runs an rpc; a failure becomes the reply {@code error} makes, or a gRPC error where it is null. */
    private static <R> void run(StreamObserver<R> reply, Work work, IntFunction<R> error) {
        try {
            work.run();
        } catch (Exception e) {
            Main.log.log(Level.SEVERE, "Request failed.", e);
            if (error == null) {
                reply.onError(Status.INTERNAL.withDescription(e.toString()).asRuntimeException());
                return;
            }
            reply.onNext(error.apply(e instanceof Fail ? ((Fail) e).code : GENERAL));
        }
        reply.onCompleted();
    }

    /** Collects a client stream and answers once it is complete. */
    private static <Q, R> StreamObserver<Q> collect(StreamObserver<R> reply, PartsWork<Q, R> work, IntFunction<R> error) {
        List<Q> parts = new ArrayList<>();
        return new StreamObserver<Q>() {
            @Override
            public void onNext(Q part) {
                parts.add(part);
            }

            @Override
            public void onError(Throwable t) {
                Main.log.log(Level.INFO, "Client stream failed.", t);
            }

            @Override
            public void onCompleted() {
                run(reply, () -> {
                    if (parts.isEmpty())
                        throw new Fail(INVALID_ID);
                    reply.onNext(work.apply(parts));
                }, error);
            }
        };
    }

    private static <Q> byte[] join(List<Q> parts, java.util.function.Function<Q, ByteString> chunk) {
        ByteString all = ByteString.EMPTY;
        for (Q part : parts)
            all = all.concat(chunk.apply(part));
        return all.toByteArray();
    }

    /** Sends data in chunks of 64 KiB numbered from 0; empty data still gets chunk 0. */
    private static <R> void chunks(StreamObserver<R> reply, byte[] data, BiFunction<Integer, ByteString, R> make) {
        int count = 0, offset = 0;
        do {
            int length = Math.min(CHUNK, data.length - offset);
            reply.onNext(make.apply(count++, ByteString.copyFrom(data, offset, length)));
            offset += length;
        } while (offset < data.length);
    }

    static PDPage page(PDDocument pdf, int page) throws Fail {
        if (page < 0 || page >= pdf.getNumberOfPages())
            throw new Fail(INVALID_PAGE_NUMBER);
        return pdf.getPage(page);
    }

    private static PDField field(PDDocument pdf, String name) throws Fail {
        PDAcroForm form = pdf.getDocumentCatalog().getAcroForm();
        PDField field = form == null ? null : form.getField(name);
        if (field == null)
            throw new Fail(INVALID_FIELD);
        return field;
    }

    /** The PDF rectangle of a position given from the top-left corner of the page. */
    static PDRectangle rectangle(PDPage page, Position position) {
        PDRectangle crop = page.getCropBox();
        return new PDRectangle(crop.getLowerLeftX() + (float) position.getColumn(),
            crop.getUpperRightY() - (float) (position.getRow() + position.getHeight()),
            (float) position.getWidth(), (float) position.getHeight());
    }

    /** The position of a PDF rectangle, from the top-left corner of the page. */
    static Position position(PDPage page, int pageIndex, PDRectangle area) {
        PDRectangle crop = page.getCropBox();
        Position.Builder position = Position.newBuilder().setPage(pageIndex)
            .setPageWidth(crop.getWidth()).setPageHeight(crop.getHeight());
        return area == null ? position.build() : position
            .setRow(crop.getUpperRightY() - area.getUpperRightY()).setColumn(area.getLowerLeftX() - crop.getLowerLeftX())
            .setWidth(area.getWidth()).setHeight(area.getHeight()).build();
    }

    /** An appearance that shows the image centred in the area, keeping its aspect ratio. */
    private static PDAppearanceDictionary imageAppearance(PDDocument pdf, PDRectangle area, byte[] png) throws IOException {
        PDAppearanceStream stream = new PDAppearanceStream(pdf);
        stream.setBBox(new PDRectangle(area.getWidth(), area.getHeight()));
        stream.setResources(new PDResources());
        PDImageXObject image = PDImageXObject.createFromByteArray(pdf, png, "signature");
        float scale = Math.min(area.getWidth() / image.getWidth(), area.getHeight() / image.getHeight());
        float width = image.getWidth() * scale, height = image.getHeight() * scale;
        try (PDPageContentStream content = new PDPageContentStream(pdf, stream)) {
            content.drawImage(image, (area.getWidth() - width) / 2, (area.getHeight() - height) / 2, width, height);
        }
        PDAppearanceDictionary appearance = new PDAppearanceDictionary();
        appearance.setNormalAppearance(stream);
        return appearance;
    }

    /** Lower case, one space for every run of white space and line ends, none at the start. */
    static String fold(String text) {
        StringBuilder folded = new StringBuilder();
        for (char c : text.toCharArray())
            fold(folded, c);
        return folded.toString();
    }

    /** Appends c to folded as {@link #fold(String)} does; false if it adds nothing. */
    private static boolean fold(StringBuilder folded, char c) {
        c = Character.isWhitespace(c) ? ' ' : Character.toLowerCase(c);
        if (c == ' ' && (folded.length() == 0 || folded.charAt(folded.length() - 1) == ' '))
            return false;
        folded.append(c);
        return true;
    }

    /** Collects one page's text, folded as {@link #fold}, with the glyph of every character. */
    private static final class Finder extends PDFTextStripper {
        final StringBuilder text = new StringBuilder();
        final List<TextPosition> glyphs = new ArrayList<>();
        private final int page;

        Finder(int page) throws IOException {
            this.page = page;
            setSortByPosition(true);
            setStartPage(page + 1);
            setEndPage(page + 1);
        }

        @Override
        protected void writeString(String string, List<TextPosition> positions) {
            for (TextPosition glyph : positions)
                for (char c : glyph.getUnicode().toCharArray())
                    if (fold(text, c))
                        glyphs.add(glyph);
        }

        @Override
        protected void writeWordSeparator() {
            if (fold(text, ' '))
                glyphs.add(null);
        }

        @Override
        protected void writeLineSeparator() {
            writeWordSeparator();
        }

        /** The box around the glyphs of text[at, at + length). */
        Position box(PDPage pdPage, int at, int length) {
            float left = Float.MAX_VALUE, top = Float.MAX_VALUE, right = -Float.MAX_VALUE, bottom = -Float.MAX_VALUE;
            for (TextPosition glyph : glyphs.subList(at, at + length)) {
                if (glyph == null)
                    continue;
                left = Math.min(left, glyph.getXDirAdj());
                right = Math.max(right, glyph.getXDirAdj() + glyph.getWidthDirAdj());
                top = Math.min(top, glyph.getYDirAdj() - glyph.getHeightDir());
                bottom = Math.max(bottom, glyph.getYDirAdj());
            }
            PDRectangle crop = pdPage.getCropBox();
            return Position.newBuilder().setPage(page).setRow(top).setColumn(left)
                .setWidth(right - left).setHeight(bottom - top)
                .setPageWidth(crop.getWidth()).setPageHeight(crop.getHeight()).build();
        }
    }
}
